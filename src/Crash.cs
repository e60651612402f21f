/*
 * Destroys its own game object when it enters a trigger tagged "Wall".
 */
using UnityEngine;

public class Crash : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag ("Wall")) {
			Destroy (this.gameObject);
		}
	}
}
