/*
 * Moves this object each frame at the shared DropDownSpeed vertically and 0.6 units per second
 * sideways. It reverses the sideways direction at the edges of a band of local x: -1100 to -391
 * when leftObstacle is set, and 391 to 1100 otherwise.
 */
using UnityEngine;

public class MultiSpringController : MonoBehaviour {

	public bool isLeft;
	public bool leftObstacle = false;

	private Vector2 speed;

	void Start () {
		speed = new Vector2(0.6f, NGUIGameController.Instance.DropDownSpeed);
		if(!isLeft)
			speed.x *= -1;
	}

	void Update () {
		Movement();
	}

	private void Movement() {
		if(leftObstacle) {
			transform.Translate(speed * Time.deltaTime);

			// The sign test on speed.x means the object flips only while heading outward, so it
			// does not flip again every frame while still past the edge.
			if (transform.localPosition.x > -391 && speed.x > 0) {
				speed.x *= -1;
			} else if (transform.localPosition.x < -1100 && speed.x < 0) {
				speed.x *= -1;
			}
		}

		if(!leftObstacle) {
			transform.Translate(speed * Time.deltaTime);

			if (transform.localPosition.x > 1100 && speed.x > 0) {
				speed.x *= -1;
			} else if (transform.localPosition.x < 391 && speed.x < 0) {
				speed.x *= -1;
			}
		}
	}
}
