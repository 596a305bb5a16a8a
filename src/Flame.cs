/*
 * A short-lived flame spawned by Bomb.die. It becomes fire on its first turn and dies once
 * FLAME_TIME unpaused seconds pass. It also shoves a Wall-layer object in its cell one cell
 * further from the bomb.
 */
using UnityEngine;

public class Flame : GridPiece {

	public float FLAME_TIME = 0.5f;
	protected float _flameCounter;
	protected Vector2 _bombPos;
	protected bool _justSpawned = true;

	public Vector2 bombPos {
		get {
			return _bombPos;
		}
		set {
			_bombPos = value;
		}
	}

	// Use this for initialization
	void Start () {
		init();
	}

	override public void init() {
		base.init();
		_type = WALL_TYPE;
		_flameCounter = FLAME_TIME;
	}

	override public void performTurn() {

		// FIRE_TYPE is added only on the first turn, so a fresh flame does not count as fire until
		// then.
		if (_justSpawned) {
			_justSpawned = false;
			_type |= FIRE_TYPE;
		}

		if (_flameCounter <= 0) {
			die();
		}

		Collider2D wallHit = Physics2D.OverlapPoint( transform.position, 1 << LayerMask.NameToLayer("Wall"));
		if (wallHit != null) {

			float actualWidth = transform.parent.localScale.x;

			// Example: with a cell width of 1, a wall 3 above the bomb moves up by 1 over
			// FLAME_TIME seconds; one 2 above does not move, since the test is strictly greater.
			bool yMoveUp = wallHit.transform.position.y - bombPos.y > actualWidth * 2;
			bool xMoveRight = wallHit.transform.position.x - bombPos.x > actualWidth * 3;

			bool yMoveDown = bombPos.y - wallHit.transform.position.y > actualWidth * 2;
			bool xMoveLeft = bombPos.x - wallHit.transform.position.x > actualWidth * 3;

			if (yMoveUp) {
				iTween.MoveBy(wallHit.gameObject, actualWidth * new Vector2(0, 1), FLAME_TIME);
			}
			if (xMoveRight) {
				iTween.MoveBy(wallHit.gameObject, actualWidth * new Vector2(1, 0), FLAME_TIME);
			}
			if (yMoveDown) {
				iTween.MoveBy(wallHit.gameObject, actualWidth * new Vector2(0, -1), FLAME_TIME);
			}
			if (xMoveLeft) {
				iTween.MoveBy(wallHit.gameObject, actualWidth * new Vector2(-1, 0), FLAME_TIME);
			}
		}
	}

	override public bool isTurnReady() {
		return base.isTurnReady() && (_justSpawned || _flameCounter <= 0);
	}

	override public void Update() {		
		base.Update();
		if (! GridManager.instance.isPaused && _flameCounter > 0) {
			_flameCounter -= Time.deltaTime;
		}
	}
}
