/*
 * Finishing the first error window destroys it and shows the second; finishing the second hides
 * it.
 */
using UnityEngine;

public class FakeError : MonoBehaviour {
	public GameObject error1;
	public GameObject error2;

	public void errorOneDone() {
		Destroy(error1);
		error2.SetActive(true);
	}
	public void errorTwoDone() {
		error2.SetActive(false);
	}
}
