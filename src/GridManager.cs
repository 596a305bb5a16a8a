/*
 * Runs the grid's turns over one shared list of pieces. Each Update, unless the game is paused, it
 * waits until every piece reports it is turn-ready. It then takes all the pieces through preTurn,
 * performTurn, a move toward nextPoint, and postTurn, in that order. The cell queries filter the
 * same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridManager : GameManager {

	public float MOVE_SPEED = 8.0f;
	public int width;
	public int height;

	protected List<GridPiece> _pieces = new List<GridPiece>();

	public static new GridManager instance {
		get {
			return _instance as GridManager;
		}
	}

	public Vector2 toGridCoord(float x, float y) {
		return new Vector2(Mathf.Round(x), Mathf.Round(y));
	}

	public Vector2 toActualCoord(Vector2 gridPos) {
		return gridPos;
	}

	public bool inGrid(Vector2 gridPos) {
		return gridPos.x >= 0 && gridPos.x < width && gridPos.y >= 0 && gridPos.y < height;
	}

	public void addPiece(GridPiece piece) {
		_pieces.Add(piece);
	}

	public void removeFromGame(GridPiece piece) {
		_pieces.Remove(piece);
		Destroy(piece.gameObject);
	}

	public List<GridPiece> currentGridInhabitants(Vector2 gridPos) {
		return _pieces.FindAll(p => p.gridPos == gridPos);
	}

	public List<GridPiece> claimedGridInhabitants(Vector2 gridPos) {
		// Lists only pieces heading into this cell from elsewhere; a piece standing still here is
		// left to currentGridInhabitants.
		return _pieces.FindAll(p => p.nextPoint == gridPos && p.gridPos != gridPos);
	}

	public void nextLevel() {
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	override public void Update() {
		base.Update();
		if (isPaused) {
			return;
		}
		foreach(GridPiece p in _pieces) {
			if (! p.isTurnReady()) {
				return;
			}
		}

		// The phases run over this copy so that pieces removed or added during a turn don't
		// disturb the loops; postTurn still reaches pieces that died mid-turn.
		List<GridPiece> pieces = new List<GridPiece>(_pieces);
		foreach(GridPiece p in pieces) {
			p.preTurn();
		}
		foreach(GridPiece p in pieces) {
			if (p.alive) {
				p.performTurn();
			}
		}
		foreach(GridPiece p in pieces) {
			if (p.alive && p.nextPoint != p.gridPos) {
				p.moveToPoint(toActualCoord(p.nextPoint), MOVE_SPEED);
			}
		}
		foreach(GridPiece p in pieces) {
			p.postTurn();
		}
	}
}
