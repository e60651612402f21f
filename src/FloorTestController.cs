/*
 * Lowers the starting front each frame until its world y goes below -3, then hides it.
 */
using UnityEngine;

public class FloorTestController : MonoBehaviour {

	private bool inPosition;

	void Awake(){
		inPosition = false;
	}

	void Update(){
		DropDown ();
	}

	private void DropDown(){
		if (!inPosition) {
			transform.Translate (new Vector2 (0, NGUIGameController.Instance.DropDownSpeed) 
				* Time.deltaTime);
			if (transform.position.y < -3f) {
				// Because the flag stays set, the front will not move again even if it is
				// reactivated later.
				inPosition = true;
				gameObject.SetActive (false);
			}
		}
	}
}
