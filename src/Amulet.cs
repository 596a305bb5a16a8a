using UnityEngine;
using System.Collections.Generic;

public class Amulet : GridPiece {

	public GameObject messageBox;

	// Use this for initialization
	void Start () {
		init();
		
	}

	override public void performTurn() {
		List<GridPiece> gridPieces = GridManager.instance.currentGridInhabitants(_gridPos);
		foreach(GridPiece p in gridPieces) {
			if (p.hasType(PLAYER_TYPE)) {
				if (! messageBox.activeInHierarchy) {
					messageBox.SetActive(true);
				}
				GridManager.instance.currentState = GridManager.GameState.Paused;
			}
		}
	}
}
