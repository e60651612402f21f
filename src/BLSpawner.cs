/*
 * Fills two backgrounds with hidden cloud instances when the object wakes, picking each one at
 * random from the theme's cloud prefabs.
 */
using UnityEngine;

public class BLSpawner : MonoBehaviour {

	private const int maxClouds = 5;

	[SerializeField]
	private GameObject[] Clouds;

	[SerializeField]
	private GameObject Background1;

	[SerializeField]
	private GameObject Background2;

	private int numOfDotsInTheme;
	private int numOfCloudsInTheme;


	void Awake(){
		// Random.Range with int bounds excludes the upper bound, so indices 0 to 2 are drawn and
		// Clouds needs at least three entries.
		numOfCloudsInTheme = 3;
		spawnClouds (Background1, 1);
		spawnClouds (Background2, 2);
	}

	private void spawnClouds(GameObject background, int backgroundNum){
		
		for (int i = 0; i < maxClouds; i++) {
			int randomNum = Random.Range (0, numOfCloudsInTheme);

			// Each clone starts at the origin with unit scale and inactive under its background,
			// so other code must place and activate it.
			GameObject Cloud = Instantiate (Clouds [randomNum], new Vector2 (0, 0), Quaternion.identity) as GameObject;
			Cloud.transform.parent = background.transform;
			Cloud.transform.localScale = new Vector2 (1, 1);

			Cloud.SetActive (false);
		}
	}
}
