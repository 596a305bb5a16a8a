using UnityEngine;

public class Wall : GridPiece {
	
	
	// Use this for initialization
	void Start () {
		init();		
	}
	
	override public void init() {
		// With no push flags set, canPush is false in every direction.
		_type = WALL_TYPE;
		base.init();
	}
	
}
