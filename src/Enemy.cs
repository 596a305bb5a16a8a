/*
 * An enemy that counts as a wall until a Wall-layer collider overlaps it. It is then squished
 * once: its type flags clear, the camera shakes, the shared audio plays if idle and the sprite
 * swaps.
 */
using UnityEngine;

public class Enemy : GridPiece {

	public Sprite squishSprite;
	protected bool _squished;

	protected static AudioSource ninjaAudio = null;

	// Use this for initialization
	void Start () {
		init();
		_type = WALL_TYPE;

		if (ninjaAudio == null) {
			ninjaAudio = GameObject.Find("ninjaaudio").GetComponent<AudioSource>();
		}
	}
	
	override public void performTurn () {

		if (! _squished) {
			Collider2D wallHit = Physics2D.OverlapPoint( transform.position, 1 << LayerMask.NameToLayer("Wall"));
			if (wallHit) {
				_squished = true;
				_type = 0;
				Camera.main.GetComponent<ScreenShake>().bigShake();
				if (! ninjaAudio.isPlaying) {
					ninjaAudio.Play();
				}
				_spriteRender.sprite = squishSprite;
			}
		}
	}
}
