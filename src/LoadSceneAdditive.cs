/*
 * Loads the "GameStart" scene asynchronously on top of the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadSceneAdditive : MonoBehaviour {
	
	IEnumerator Start() {
		yield return Application.LoadLevelAdditiveAsync("GameStart");
	}
}
