/*
 * If the player reaches its cell while the error message is hidden, it resets the player's
 * nextPoint to its cell, shows the message and dies.
 */
using UnityEngine;

public class GlitchBoulder : GridPiece {

	public GameObject errorMessage;

	// Use this for initialization
	void Start () {
		init();
		_type = GLITCH_TYPE;
	}

	override public void performTurn() {

		foreach(GridPiece p in GridManager.instance.currentGridInhabitants(_gridPos)) {
			if (p.hasType(PLAYER_TYPE)) {
				if (errorMessage != null && ! errorMessage.activeInHierarchy) {
					p.nextPoint = p.gridPos;
					errorMessage.SetActive(true);
					die();
					return;
				}
			}
		}
	}
}
