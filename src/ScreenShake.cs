/*
 * Jitters the camera for a set time after bigShake, then puts it back at the position it had when
 * the shake began.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

	public float BIG_SHAKE_STRENGTH = 0.3f;
	public float BIG_SHAKE_TIME = 0.5f;

	protected Vector3 _restPosition;
	protected float _shakeCounter;

	public void bigShake() {
		// A repeat call mid-shake only restarts the timer, so a jittered position is never saved
		// as the rest.
		if (_shakeCounter <= 0) {
			_restPosition = transform.localPosition;
		}
		_shakeCounter = BIG_SHAKE_TIME;
	}

	void Update() {
		if (_shakeCounter <= 0) {
			return;
		}
		_shakeCounter -= Time.deltaTime;
		if (_shakeCounter > 0) {
			float s = BIG_SHAKE_STRENGTH;
			transform.localPosition = _restPosition + new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0);
		} else {
			transform.localPosition = _restPosition;
		}
	}
}
