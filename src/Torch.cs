/*
 * A pushable fire source that blocks walls and lights any Bomb in its cell or orthogonally next to
 * it.
 */
using UnityEngine;

public class Torch : GridPiece {
	
	// Use this for initialization
	void Start () {
		init();
	}

	override public void init() {
		base.init();
		_type = WALL_TYPE | HORIZONTAL_PUSH | VERTICAL_PUSH | FIRE_TYPE;
	}

	override public bool canOverlapWithClaimer(GridPiece claimer) {
		return ! claimer.hasType(WALL_TYPE);
	}
}
