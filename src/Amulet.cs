/*
 * Shows messageBox and pauses the grid whenever a piece carrying the player flag shares this
 * piece's cell at its turn.
 */
using UnityEngine;

public class Amulet : GridPiece {

	public GameObject messageBox;

	// Use this for initialization
	void Start () {
		init();
		
	}

	override public void performTurn() {
		foreach(GridPiece p in GridManager.instance.currentGridInhabitants(_gridPos)) {
			if (p.hasType(PLAYER_TYPE)) {
				if (! messageBox.activeInHierarchy) {
					messageBox.SetActive(true);
				}
				GridManager.instance.currentState = GridManager.GameState.Paused;
			}
		}
	}
}
