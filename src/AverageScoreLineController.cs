using UnityEngine;

/// <summary>
/// Scrolls this line downward every frame at the shared drop speed and destroys it once its local y
/// falls below -2500. When an object tagged "Player" enters its trigger, the line fades out.
/// </summary>
public class AverageScoreLineController : MonoBehaviour {

	public TweenAlpha fadeOut;

	void Update () {
		transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
		if (transform.localPosition.y < -2500f) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag ("Player")) {
			fadeOut.PlayForward ();
		}
	}
}
