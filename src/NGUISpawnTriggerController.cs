/*
 * Moves this marker by DropDownSpeed each frame; below local y -800 it sets the spawner's
 * TimeToSpawn and deactivates itself.
 */
using UnityEngine;

public class NGUISpawnTriggerController : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);
		triggerTimeToSpawn();
	}
	
	void triggerTimeToSpawn()
	{
		if(transform.localPosition.y < -800) {
			NGUIPlatformSpawner.Instance.TimeToSpawn = true;
			gameObject.SetActive(false);
		}
	}
}
