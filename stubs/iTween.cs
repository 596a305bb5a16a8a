// A small working replacement for the iTween library, which no registry serves: only the call that the game makes.
using UnityEngine;

public class iTween : MonoBehaviour {

	protected Vector3 _amount;
	protected float _time;
	protected float _elapsed;

	// moves the object by the amount, in the world, over the time in seconds
	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween._amount = amount;
		tween._time = time;
	}

	void Update() {
		float step = Mathf.Min(Time.deltaTime, _time - _elapsed);
		if (step > 0) {
			_elapsed += step;
			transform.position = transform.position + _amount * (step / _time);
		}
	}
}
