/*
 * The player piece. Update records arrow key presses as flags, and isTurnReady adds keys still
 * held, so holding a key repeats moves. performTurn spends the flags on at most one move, then
 * clears them. tryMove checks the wall raycast and the pushability of the target cell, pushes
 * blockers and sets nextPoint. Facing is set by the sign of the x scale.
 */
using UnityEngine;

public class Player : GridPiece {
	
	protected bool _upPressed;
	protected bool _rightPressed;
	protected bool _downPressed;
	protected bool _leftPressed;

	protected Animator _anim;

	protected bool _pushing;

	public bool pushing {
		get {
			return _pushing;
		}
	}

	public void clearPlayerInputs() {
		_upPressed = false;
		_rightPressed = false;
		_downPressed = false;
		_leftPressed = false;
	}

	// Use this for initialization
	void Start () {
		init ();
		_anim = GetComponent<Animator>();
	}

	override public void init() {
		// Does not call base.init. It sets the cell, next point, type and registration here, and
		// leaves _spriteRender unset.
		Debug.Log(x);
		_gridPos = GridManager.instance.toGridCoord(x, y);
		_nextPoint = _gridPos;
		Debug.Log(_gridPos);
		_type = WALL_TYPE | PLAYER_TYPE;
		GridManager.instance.addPiece(this);
	}

	override public void Update () {
		base.Update();

		if (GridManager.instance.isPaused) {
			_anim.Play("player_idle");
			return;
		}
		
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			_upPressed = true;
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			_rightPressed = true;
		}
		if (Input.GetKeyDown(KeyCode.DownArrow)) {
			_downPressed = true;
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			_leftPressed = true;
		}
	}

	protected bool holdingKey(KeyCode key) {
		// True only for a key held from an earlier frame, so a fresh press is not counted twice.
		return Input.GetKey(key) && ! Input.GetKeyDown(key);
	}

	override public bool isTurnReady() {
		if (! base.isTurnReady()) {
			return false;
		}	
		if (holdingKey(KeyCode.UpArrow)) {
			_upPressed = true;
		}
		if (holdingKey(KeyCode.RightArrow)) {
			_rightPressed = true;
		}
		if (holdingKey(KeyCode.DownArrow)) {
			_downPressed = true;
		}
		if (holdingKey(KeyCode.LeftArrow)) {
			_leftPressed = true;
		}

		return true;
	}

	override public void preTurn() {
		base.preTurn();
		_pushing = false;
	}

	override public void performTurn() {
		
		bool moved = false;
		
		// Directions are tried up, right, down, left, and the first that succeeds wins. So
		// pressing up and right together moves up unless up is blocked.
		if (! moved && _upPressed && tryMove(Dir.UP)) {
			moved = true;
		} else if (! moved && _rightPressed && tryMove(Dir.RIGHT)) {
			moved = true;
			float pScaleX = Mathf.Abs(transform.localScale.x);
			transform.localScale = new Vector3(pScaleX, transform.localScale.y, transform.localScale.z);
		} else if (! moved && _downPressed && tryMove(Dir.DOWN)) {
			moved = true;
		} else if (! moved && _leftPressed && tryMove(Dir.LEFT)) {
			moved = true;
			float pScaleX = -Mathf.Abs(transform.localScale.x);
			transform.localScale = new Vector3(pScaleX, transform.localScale.y, transform.localScale.z);
		}

		if (moved) {
			_anim.Play("player_walk");
		} else {
			_anim.Play("player_idle");
		}

		_upPressed = false;
		_rightPressed = false;
		_downPressed = false;
		_leftPressed = false;
	}

	protected bool tryMove(Dir dir) {

		Vector2 dest = pointFromDir(_gridPos, dir);
		// A destination off the grid counts as moved, but nextPoint is left unchanged.
		if (! GridManager.instance.inGrid(dest)) {
			return true;
		}
		
		Vector2 direction = (dest - _gridPos).normalized;
		
		float actualWidth = transform.parent.localScale.x;

		RaycastHit2D wallHit = Physics2D.Raycast(transform.position, 
		                                         direction, 
		                                         actualWidth,
		                                         1 << LayerMask.NameToLayer("Wall"));
		if (wallHit) {
			return false;
		}

		foreach(GridPiece d in GridManager.instance.currentGridInhabitants(dest)) {
			if (! canOverlapWithClaimer(d) && ! d.canPush(dir)) {
				return false;
			}
		}

		// Pushes happen only after every occupant has passed the check above.
		foreach(GridPiece d in GridManager.instance.currentGridInhabitants(dest)) {
			if (! canOverlapWithClaimer(d)) {
				d.push(dir);
				_pushing = true;
			}
		}

		_nextPoint = dest;
		return true;
	}

	override public bool canOverlapWithClaimer(GridPiece claimer) {
		// Any piece with the wall flag blocks the player; others can share its cell.
		if (claimer.hasType(WALL_TYPE)) {
			return false;
		}
		return true;
	}
}
