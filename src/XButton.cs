/*
 * On xPressed, if the active message box's collider covers this object, kills its grid piece and
 * destroys the box.
 */
using UnityEngine;

public class XButton : MonoBehaviour {

	public GameObject messageBox;

	// Use this for initialization
	void Start () {
	
	}
	
	void xPressed() {
		if (messageBox != null && messageBox.activeInHierarchy) {
			if (messageBox.collider2D.OverlapPoint(transform.position)) {
				GetComponent<GridPiece>().die();
				Destroy(messageBox);
			}
		}
	}


}
