/*
 * On Awake, puts one copy of the Moon prefab at the origin under each of the two background
 * objects, then deactivates this spawner's own GameObject.
 */
using UnityEngine;

public class MoonSpawnScript : MonoBehaviour {

	[SerializeField]
	private GameObject Moon;
	[SerializeField]
	private GameObject Background1;
	[SerializeField]
	private GameObject Background2;

	void Awake () {
		spawnMoon(Background1, 1);
		spawnMoon(Background2, 2);
	}

	private void spawnMoon(GameObject background, int backgroundNum) {
		GameObject oneMoon = Instantiate(Moon, new Vector2(0, 0), Quaternion.identity) as GameObject;
		oneMoon.transform.parent = background.transform;
		gameObject.SetActive(false);
	}
}
