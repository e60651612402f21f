/*
 * Maps the Escape key, which is also the Android back button, to a context action chosen by the
 * static CurrentGameStatus.
 */
using UnityEngine;

public class BackButtonController : MonoBehaviour {

	/// <summary>
	/// Other code must update this static when the screen changes, because it alone decides what
	/// back does.
	/// </summary>
	public static GameStatus CurrentGameStatus = GameStatus.HomeMenu;

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackPressed ();
		}
	}

	private void OnBackPressed(){
		switch (CurrentGameStatus) {
		case GameStatus.HomeMenu:
			Application.Quit ();
			break;
		case GameStatus.Menu:
			MenuController.Instance.HideMenu ();
			break;
		case GameStatus.EndGameMenu:
			InGameUIController.Instance.ShowHomeMenu ();
			break;
		// During play, a single back press pauses the game, and a second one closes the pause
		// screen again.
		case GameStatus.PlayingGame:
			if (NGUIGameController.Instance.IsPaused) {
				InGameUIController.Instance.HidePauseScreen ();
			} else {
				InGameUIController.Instance.PauseGame ();
			}
			break;
		case GameStatus.RateMenu:
			InGameUIController.Instance.HideRateMenu ();
			break;
		default:
			break;
		}
	}
}
