using UnityEngine;

public class Ladder : GridPiece {
	// Use this for initialization
	void Start () {
		init();		
	}

	override public void performTurn () {
		
		// Every player found on this cell calls nextLevel once.
		foreach(GridPiece p in GridManager.instance.currentGridInhabitants(_gridPos)) {
			if (p.hasType(PLAYER_TYPE)) {
				// end the level
				GridManager.instance.nextLevel();
			}
		}
	}
}
