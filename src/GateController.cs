/*
 * Scrolls the gate down at the shared drop speed and hides it below local y -2000.
 */
using UnityEngine;

public class GateController : MonoBehaviour {

	void Update () {
		transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
		if (transform.localPosition.y < -2000f) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The player passing through scores one point. Hiding the gate straight away keeps it from
	/// counting twice.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag ("Player")) {
			NGUIGameController.Instance.Score++;
			gameObject.SetActive (false);
		}
	}

}
