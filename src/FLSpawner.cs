/*
 * Adds four hidden decorations to each of the two backgrounds on wake, choosing each at random
 * from the first two prefabs.
 */
using UnityEngine;

public class FLSpawner : MonoBehaviour {

	private const int maxDecorations = 4;

	[SerializeField]
	private GameObject[] Decorations;

	[SerializeField]
	private GameObject Background1;

	[SerializeField]
	private GameObject Background2;

	void Awake(){
		spawnDecorations (Background1, 1);
		spawnDecorations (Background2, 2);
	}

	private void spawnDecorations(GameObject background, int backgroundNum){
		
		for (int i = 0; i < maxDecorations; i++) {
			// The integer range excludes its upper bound, so only Decorations[0] and
			// Decorations[1] are ever picked.
			int randomNum = Random.Range (0, 2);

			GameObject Decoration = Instantiate (Decorations [randomNum], new Vector2 (0, 0), Quaternion.identity) as GameObject;
			Decoration.transform.parent = background.transform;

			Decoration.SetActive (false);
		}
	}
}
