/*
 * Routes the home-screen buttons. Indices 0 and 1 open the theme and setting menus through
 * MenuController, and back closes the open menu. The share, leaderboard and achievement buttons
 * hand off to the plugin and sign-in controllers, and each button plays its sound.
 */
using UnityEngine;

public class MenuButtonController : MonoBehaviour {

    public void OnThemeButtonClicked () {
        MenuController.Instance.ShowMenu(0);
        SoundManager.Instance.Play("ShowPopup");
    }

    public void OnSettingButtonClicked () {
        MenuController.Instance.ShowMenu(1);
        SoundManager.Instance.Play("ShowPopup");
    }

    public void OnBackButtonClicked () {
        MenuController.Instance.HideMenu();
        SoundManager.Instance.Play("PressButton");
    }

    public void OnFBShareClicked () {
        PluginWrapper.Instance.InviteFriends();   
        SoundManager.Instance.Play("ShowPopup");
    }

    public void ShowLeaderBoard () {
        GPGSController.Instance.LoginInWithAction(GPGSAction.Leaderboard);
        SoundManager.Instance.Play("ShowPopup");
    }

    public void ShowAchievement () {
        GPGSController.Instance.LoginInWithAction(GPGSAction.Achievement);
        SoundManager.Instance.Play("ShowPopup");
    }
}
