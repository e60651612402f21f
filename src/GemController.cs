/*
 * A gem that either falls straight down or drifts sideways while falling. Collecting it adds to
 * the saved gem total and to the current round's gem count.
 */
using UnityEngine;

public class GemController : MonoBehaviour {

	private Vector2 moveSpeed;
	public int type;
	public GameObject CollectGemEffect;

	void Awake(){
		CollectGemEffect = Resources.Load<GameObject> ("Prefabs/CollectGemEffect");
	}

	// Use this for initialization
	void Start () {
		// Type 1 gems keep the drop speed read here in Start, while type 0 gems read it again
		// every frame.
		moveSpeed = new Vector2 (0.8f, NGUIGameController.Instance.DropDownSpeed);
	}
	
	// Update is called once per frame
	void Update () {
		Movement ();
		if (transform.localPosition.y < -2000f) {
			gameObject.SetActive (false);
		}
	}

	private void Movement(){
		// Types other than 0 and 1 do not move.
		if (type == 0) {
			transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
		} else if (type == 1) {
			transform.Translate(moveSpeed * Time.deltaTime);
			// The sign check reverses direction only while moving outward. This stops the speed
			// from flipping every frame while the gem is past ±461.
			if (transform.localPosition.x > 461f && moveSpeed.x > 0f) {
				moveSpeed.x *= -1f;
			} else if (transform.localPosition.x < -461f && moveSpeed.x < 0f) {
				moveSpeed.x *= -1f;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag ("Player")) {
			GameSave.GemCount++;
			NGUIGameController.Instance.Gems++;
			gameObject.SetActive (false);
			SoundManager.Instance.Play ("CollectGem", false, false);
			// Spawns the collect effect through ReuseableObjectManager at the gem's position.
			ReuseableObjectManager.Instantiate (CollectGemEffect, transform.position, Quaternion.identity);
		}
	}
}
