/*
 * Base class for pieces on the grid. It holds the piece's cell, its pending next cell, a bit-flag
 * type and point-to-point movement of its transform. Subclasses override the turn hooks (preTurn,
 * isTurnReady, performTurn, postTurn) and the overlap and push rules. moveToPoint sets a target
 * and speed; Update steers toward it and snaps to a cell centre once stopped. canPush and push
 * walk chains of blocking pieces recursively through GridManager's cell queries.
 */
using UnityEngine;

public class GridPiece : MonoBehaviour {

	public enum Dir {
		UP,
		RIGHT,
		DOWN,
		LEFT
	}

	/// <summary>
	/// Type flags are bits, so one piece can carry several; hasType is true when any bit of its
	/// argument is set.
	/// </summary>
	public const uint WALL_TYPE = 1;
	public const uint PLAYER_TYPE = 1 << 1;
	public const uint HORIZONTAL_PUSH = 1 << 2;
	public const uint VERTICAL_PUSH = 1 << 3;
	public const uint WATER_TYPE = 1 << 4;
	public const uint FIRE_TYPE = 1 << 5;
	public const uint GLITCH_TYPE = 1 << 6;
	

	protected SpriteRenderer _spriteRender;

	protected Vector2 _velocity;
	protected Vector2 _currentMovementTarget;
	/// <summary>
	/// Zero means not moving; both moving and isTurnReady read it.
	/// </summary>
	protected float _moveSpeed = 0;
	
	protected Vector2 _gridPos;
	protected Vector2 _nextPoint;
	
	protected uint _type;
	
	protected bool _turnPerformed;
	protected bool _alive = true;

	public Vector2 gridPos {
		get {
			return _gridPos;
		}
		set {
			_gridPos = value;
		}
	}

	public Vector2 nextPoint {
		get {
			return _nextPoint;
		}
		set {
			_nextPoint = value;
		}
	}

	public bool moving {
		get {
			return _moveSpeed != 0;
		}
	}

	public bool alive {
		get {
			return _alive;
		}
		set {
			_alive = value;
		}
	}

	public uint type {
		get {
			return _type;
		}
	}

	public bool hasType(uint testType) {
		return (_type & testType) != 0;
	}

	public bool turnPerformed {
		get {
			return _turnPerformed;
		}
		set {
			_turnPerformed = value;
		}
	}

	public float x
	{
		get
		{
			return transform.localPosition.x;
		}
		set
		{
			transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public float y
	{
		get
		{
			return transform.localPosition.y;
		}
		set
		{
			transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z);
		}
	}
	
	public float z
	{
		get
		{
			return transform.localPosition.z;
		}
		set
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value);
		}
	}

	public float alpha {
		get {
			return _spriteRender.color.a;
		} 
		set {
			_spriteRender.color = new Color(
				_spriteRender.color.r,
				_spriteRender.color.g,
				_spriteRender.color.b, 
				value);
		}
	}

	// Use this for initialization
	public virtual void init() {
		// Registers the piece with GridManager at the cell found from its local position, with no
		// move pending.
		_spriteRender = renderer as SpriteRenderer;
		_gridPos = GridManager.instance.toGridCoord(x, y);
		_nextPoint = _gridPos;
		GridManager.instance.addPiece(this);
	}

	public virtual void preStart() {

	}

	virtual public void preTurn() {
		// Refreshes the cell from the transform, which may have moved since the last turn.
		_gridPos = GridManager.instance.toGridCoord(x, y);

	}
	
	virtual public void postTurn() {
	}
	
	virtual public bool isTurnReady() {
		return _moveSpeed == 0;
	}

	virtual public void performTurn() {
	}

	virtual public void die() {
		_alive = false;
		GridManager.instance.removeFromGame(this);
	}

	protected void updateMotion() {
		x += _velocity.x * Time.deltaTime;
		y += _velocity.y * Time.deltaTime;
	}

	protected void updatePointMovement() {

		if (_moveSpeed == 0) {
			return;
		}

		float curX = x;
		float curY = y;
		float difX = _currentMovementTarget.x - curX;
		float difY = _currentMovementTarget.y - curY;

		// Stops once the target is closer than one frame's travel. Otherwise each axis that
		// differs moves at the full speed, so both axes move at once. For example, a target 2
		// right and 1 up at speed 4 gives velocity (4, 4).
		if (Mathf.Sqrt(difX * difX + difY * difY) < _moveSpeed * Time.smoothDeltaTime) {
			_moveSpeed = 0;
			return;
		} else if (_moveSpeed != 0) {
			float newVelX;
			if (curX != _currentMovementTarget.x) {
				newVelX = curX < _currentMovementTarget.x
					? _moveSpeed
					: -_moveSpeed;
			} else {
				newVelX = 0;
			}

			float newVelY;
			if (curY != _currentMovementTarget.y) {
				newVelY = curY < _currentMovementTarget.y
					? _moveSpeed
					: -_moveSpeed;
			} else {
				newVelY = 0;
			}
			
			_velocity = new Vector2(newVelX, newVelY);
		}
	}

	public void moveToPoint(Vector2 point, float speed) {
		_currentMovementTarget = point;
		_moveSpeed = speed;
	}

	virtual public void Update () {

		if (GridManager.instance.isPaused) {
			return;
		}

		updatePointMovement();

		// When stopped, the piece is snapped to its nearest cell's centre and its velocity is
		// zeroed.
		if (_moveSpeed == 0) {
			Vector2 curGridPos = GridManager.instance.toGridCoord(x, y);
			Vector2 actualPos = GridManager.instance.toActualCoord(curGridPos);
			x = actualPos.x;
			y = actualPos.y;
			_velocity = Vector2.zero;
		}

		updateMotion ();
	}

	virtual public bool canEnterPoint(Vector2 point) {
		foreach(GridPiece p in GridManager.instance.currentGridInhabitants(point)) {
			if (! canOverlapWithClaimer(p)) {
				Debug.Log(p);
				return false;
			}
		}
		// Pieces that have claimed the point for their next move are checked too, not only those
		// now in it.
		foreach(GridPiece p in GridManager.instance.claimedGridInhabitants(point)) {
			if (! canOverlapWithClaimer(p)) {
				return false;
			}
		}
		return true;
	}
	
	virtual public bool canOverlapWithClaimer(GridPiece claimer) {
		return true;
	}

	public static Vector2 pointFromDir(Vector2 point, Dir dir) {
		switch(dir) {
			case(Dir.UP):
				return new Vector2(point.x, point.y + 1);
			case(Dir.RIGHT):
				return new Vector2(point.x + 1, point.y);
			case(Dir.DOWN):
				return new Vector2(point.x, point.y - 1);
			case(Dir.LEFT):
				return new Vector2(point.x - 1, point.y);
			default:
				return point;
		}
	}

	virtual public bool canPush(Dir dir) {		
		if (dir == Dir.LEFT || dir == Dir.RIGHT) {
			if (! hasType(HORIZONTAL_PUSH)) {
				return false;
			}
		}
		if (dir == Dir.UP || dir == Dir.DOWN) {
			if (! hasType(VERTICAL_PUSH)) {
				return false;
			}
		}

		
		Vector2 dest = pointFromDir(_gridPos, dir);
		if (! GridManager.instance.inGrid(dest)) {
			return false;
		}

		Vector2 direction = (dest - _gridPos).normalized;

		// The parent's x scale serves as one cell's width, so the ray only reaches the
		// neighbouring cell.
		float actualWidth = transform.parent.localScale.x;

		RaycastHit2D wallHit = Physics2D.Raycast(transform.position, 
		                                         direction, 
		                                         actualWidth,
		                                         1 << LayerMask.NameToLayer("Wall"));
		if (wallHit) {
			return false;
		}

		foreach(GridPiece d in GridManager.instance.currentGridInhabitants(dest)) {
			// A blocking occupant only allows the push if it can itself be pushed the same way, so
			// a row of blocks is checked end to end.
			if (! canOverlapWithClaimer(d) && ! d.canPush(dir)) {
				return false;
			}
		}
		foreach(GridPiece d in GridManager.instance.claimedGridInhabitants(dest)) {
			if (! canOverlapWithClaimer(d)) {
				return false;
			}
		}

		return true;
	}

	virtual public void push(Dir dir) {
		// Only the pending cell changes; the transform is not moved here. Blocking occupants of
		// the destination are pushed on in turn.
		_nextPoint = pointFromDir(_gridPos, dir);

		foreach(GridPiece p in GridManager.instance.currentGridInhabitants(_nextPoint)) {
			if (! canOverlapWithClaimer(p)) {
				p.push(dir);
			}
		}
	}
}
