using UnityEngine;
using System.Collections.Generic;

public class Ladder : GridPiece {
	// Use this for initialization
	void Start () {
		init();		
	}

	override public void performTurn () {
		
		List<GridPiece> gridPieces = GridManager.instance.currentGridInhabitants(_gridPos);
		foreach(GridPiece p in gridPieces) {
			if (p.hasType(PLAYER_TYPE)) {
				// end the level
				GridManager.instance.nextLevel();
			}
		}
	}
}
