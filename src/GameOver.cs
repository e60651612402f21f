/*
 * Trigger zone that ends the game when the player enters, and plays sparks and a scraping sound
 * while a close-call collider overlaps it.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	void Awake(){
		enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag ("Player")) {
			NGUIGameController.Instance.IsGameOver = true;
			enabled = false;
		}

		// Sparks start only if the player is not already in game over. Leaving the zone always
		// stops both.
		if (other.gameObject.CompareTag ("CloseCall") 
			&& !PlayerController.Instance.playerGameOver) {
			SparkPointController.Instance.DisplaySparks (true);
			SoundManager.Instance.PlayExclusively ("Scrape");
		}

	}

	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.CompareTag ("CloseCall")) {
			SparkPointController.Instance.DisplaySparks (false);
			SoundManager.Instance.StopExclusiveSounds ("Scrape");
		}
	}
}
