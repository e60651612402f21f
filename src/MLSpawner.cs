/*
 * Adds twenty hidden star instances to each of the two backgrounds on wake, choosing each at
 * random from the first two star prefabs.
 */
using UnityEngine;

public class MLSpawner : MonoBehaviour {

	private const int maxStars = 20;
	
	[SerializeField]
	private GameObject[] Stars;

	[SerializeField]
	private GameObject Background1;

	[SerializeField]
	private GameObject Background2;


	void Awake(){
		spawnStar (Background1, 1);
		spawnStar (Background2, 2);
	}

	private void spawnStar(GameObject background, int backgroundNum){
		
		for (int i = 0; i < maxStars; i++) {
			// The upper bound is exclusive, so only Stars[0] and Stars[1] are used.
			int randomNum = Random.Range (0, 2);

			GameObject Star = Instantiate (Stars [randomNum], new Vector2 (0, 0), Quaternion.identity) as GameObject;
			Star.transform.parent = background.transform;

			Star.SetActive (false);
		}
	}
}
