/*
 * Keeps at most one menu popup open, tracked by currentMenuIndex with -1 meaning none, and hides
 * the home UI while a menu is up.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

    public static MenuController Instance;

    [SerializeField] private UITweenPopupAnimation[] MenuAnimations;
    
    private int currentMenuIndex = -1;

    void Awake () {
        Instance = this;
    }

    public void ShowMenu (int index) {

        // Switching from theme (0) to setting (1) closes menu 0 and opens menu 1 while the home UI
        // stays hidden. With no menu open, the home UI is hidden first.
        if (currentMenuIndex != -1) {
            MenuAnimations[currentMenuIndex].PlayReverse();
        }
        else {
            MainUIController.Instance.HideUI();
        }


        // Pressing the open menu's button again closes it and brings back the home UI.
        if (currentMenuIndex == index) {
            HideMenu();
        }
        else {
            BackButtonController.CurrentGameStatus = GameStatus.Menu;
            
            if (!MenuAnimations[index].gameObject.activeSelf) MenuAnimations[index].gameObject.SetActive(true);
            MenuAnimations[index].Play();
            currentMenuIndex = index;
        }        
    }

    public void HideMenu () {
        if (currentMenuIndex != -1)
        {
            BackButtonController.CurrentGameStatus = GameStatus.HomeMenu;

            MenuAnimations[currentMenuIndex].PlayReverse();
            currentMenuIndex = -1;
            MainUIController.Instance.ShowUI();
        }
    }
}
