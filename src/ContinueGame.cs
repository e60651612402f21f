/*
 * Lifts every direct child of this object 300 local units upward, to reposition them when the game
 * continues.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour {

	public static ContinueGame Instance;

	[SerializeField]
	private GameObject obstacles;

	void Awake(){
		Instance = this;
	}

	public void continueTheGame(){
		Vector2 postion;
		foreach (Transform child in transform) {
			postion = child.transform.localPosition;
			postion.y = postion.y + 300;
			child.transform.localPosition = postion;
		}
	}
}
