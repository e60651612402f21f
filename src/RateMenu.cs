/*
 * Handles the rate prompt's buttons. Yes opens the store page, Yes and No clear GameSave.IsRate,
 * and Later leaves it unchanged; every button returns to the end-game UI.
 */
using UnityEngine;

public class RateMenu : MonoBehaviour {
	
    public void OnButtonYesClicked () {
        GameSave.IsRate = false;
        Application.OpenURL("market://details?id=com.alvavo.google.outofbody");
        InGameUIController.Instance.HideRateMenu();
        SoundManager.Instance.Play("PressButton");
    }

    public void OnButtonLaterClicked () {
        InGameUIController.Instance.HideRateMenu();
        SoundManager.Instance.Play("PressButton");
    }

    public void OnButtonNoClicked () {
        GameSave.IsRate = false;
        InGameUIController.Instance.HideRateMenu();
        SoundManager.Instance.Play("PressButton");
    }
}
