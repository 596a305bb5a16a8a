using UnityEngine;

public class Water : GridPiece {

	// Use this for initialization
	void Start () {
		init();
	}

	override public void init() {
		base.init();
		// The wall bit makes water block movement, and with no push flags it cannot be pushed.
		_type = WATER_TYPE | WALL_TYPE;
	}
}
