/*
 * A pushable block that won't share a cell with wall or glitch pieces; its type is set before
 * base.init registers it.
 */
using UnityEngine;

public class PushBlock : GridPiece {
	
	
	// Use this for initialization
	void Start () {
		init();		
	}
	
	override public void init() {
		_type = WALL_TYPE | HORIZONTAL_PUSH | VERTICAL_PUSH;
		base.init();
	}

	override public bool canOverlapWithClaimer(GridPiece claimer) {
		return ! claimer.hasType(WALL_TYPE | GLITCH_TYPE);
	}

}
