/*
 * Sets a static flag that tells later code the game started here, then loads "GameStart"
 * asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadScene : MonoBehaviour {
	public static bool IsStartedFromLoadScene = false;

	IEnumerator Start() {
		IsStartedFromLoadScene = true;
		yield return Application.LoadLevelAsync("GameStart");
	}
}
