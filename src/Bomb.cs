/*
 * A pushable bomb lights when fire sits in its own cell or an orthogonally adjacent one. It then
 * waits LIT_TIME unpaused seconds and explodes. Update runs the fuse countdown, isTurnReady holds
 * the turn until the fuse has run out, and performTurn checks for lighting and detonation. die
 * spawns Flame pieces around the cell and gives each one the bomb's world position.
 */
using UnityEngine;

public class Bomb : GridPiece {

	public float LIT_TIME = 0.5f;
	public Sprite litSprite;
	public GameObject flamePrefab;

	protected float _litCounter;
	protected bool _lit;
	
	public AudioClip litSound;
	public AudioClip explosionSound;

	// Use this for initialization
	void Start () {
		init();
	}

	override public void init() {	
		base.init();	
		_type = WALL_TYPE | HORIZONTAL_PUSH | VERTICAL_PUSH;		
	}

	override public void Update() {	
		base.Update();
		// The fuse only runs while lit and unpaused, and it stops at zero or just below.
		if (_lit && ! GridManager.instance.isPaused && _litCounter > 0) {
			_litCounter -= Time.deltaTime;
		}
	}

	override public bool isTurnReady() {
		return base.isTurnReady() && (! _lit || _litCounter <= 0);
	}

	override public void performTurn() {

		// While a Wall-layer collider overlaps the bomb, it neither lights nor explodes.
		Collider2D wallHit = Physics2D.OverlapPoint( transform.position, 1 << LayerMask.NameToLayer("Wall"));
		if (wallHit) {
			return;
		}

		if (_lit && _litCounter <= 0) {
			die ();
		} else if (! _lit) {
			for (int i = (int)_gridPos.x - 1; i <= _gridPos.x + 1; i++) {
				for (int j = (int)_gridPos.y - 1; j <= _gridPos.y + 1; j++) {
					// Skips the four diagonal cells, so the bomb's own cell and its four
					// neighbours are checked.
					if (i != _gridPos.x && j != _gridPos.y) {
						continue;
					}
					Vector2 gp = new Vector2(i, j);
					foreach(GridPiece g in GridManager.instance.currentGridInhabitants(gp)) {
						if (g.hasType(FIRE_TYPE)) {
							GetComponent<AudioSource>().PlayOneShot(litSound);
							_lit = true;
							_spriteRender.sprite = litSprite;
							_litCounter = LIT_TIME;
							return;
						}
					}
				}
			}
		}
	}

	override public void die() {
		if (_alive) {	
			GridManager.instance.GetComponent<AudioSource>().PlayOneShot(explosionSound);
			for (int i = (int)_gridPos.x - 1; i <= _gridPos.x + 1; i++) {
				for (int j = (int)_gridPos.y - 1; j <= _gridPos.y + 1; j++) {
					Vector2 gp = new Vector2(i, j);
					if (GridManager.instance.inGrid(gp)) {
						bool wall = true;
						foreach(GridPiece g in GridManager.instance.currentGridInhabitants(gp)) {
							// hasType matches any one flag, so a cell holding a wall, player or
							// fire piece gets no flame; the bomb's own cell always gets one, as
							// below.
							if (g.hasType(WALL_TYPE | PLAYER_TYPE | FIRE_TYPE)) {
								wall = false;
							}
						}
						if (gp == _gridPos) {
							wall = true;
						}
						if (wall) {
							Vector2 ap = GridManager.instance.toActualCoord(gp);
							GameObject flame = Instantiate(flamePrefab) as GameObject;
							flame.transform.parent = GridManager.instance.transform;
							flame.transform.localScale = Vector3.one;
							GridPiece fScript = flame.GetComponent<GridPiece>();
							
							fScript.x = ap.x;
							fScript.y = ap.y;

							flame.GetComponent<Flame>().bombPos = transform.position;
						}
					}
				}
			}
		}
		base.die();
	}

	override public bool canOverlapWithClaimer(GridPiece claimer) {
		return ! claimer.hasType(WALL_TYPE);
	}
}
