/*
 * Drives the in-game popups: the play-time information bar, the pause screen with its resume
 * button, the end-game screen and the rate menu. It records each state in
 * BackButtonController.CurrentGameStatus, and other scripts reach it through the static Instance
 * set in Awake. The isPlaying flag gates pausing, and isPausing lets the end screen close a pause
 * screen that is still open. Leaving the scene sets MainUIController.IsHomeMenu and then reloads
 * GameStart, whose MainUIController.Start reads that flag to choose the home menu or the end menu.
 */
using UnityEngine;

public class InGameUIController : MonoBehaviour {

    public static InGameUIController Instance;
    
    [SerializeField] private UITweenPopupAnimation endGameScreen;
    [SerializeField] private UITweenPopupAnimation inGameInformation;
    [SerializeField] private UITweenPopupAnimation pauseScreen;
    [SerializeField] private UITweenPopupAnimation resumeGameButton;
    [SerializeField] private UITweenPopupAnimation rateMenu;
    [SerializeField] private GameObject startLabel;

    private bool isPlaying = false;
    private bool isPausing = false;

    void Awake () {
        Instance = this;
    }

    public void ShowEndGameUI () {
        isPlaying = false;

        // Closing the pause screen here also plays the button sound. It does not unpause the game;
        // only OnPauseScreenHided does that.
        if (isPausing) HidePauseScreen();
        BackButtonController.CurrentGameStatus = GameStatus.EndGameMenu;

        // Each popup is activated before its tween plays, because it may have been left inactive.
        if (!endGameScreen.gameObject.activeSelf) endGameScreen.gameObject.SetActive(true);
        endGameScreen.Play();

        if (!inGameInformation.gameObject.activeSelf) inGameInformation.gameObject.SetActive(true);
        inGameInformation.PlayReverse(); 

        NGUIGameController.Instance.UpdateEndScreen();
    }

    public void HideEndGameUI () {
        endGameScreen.PlayReverse();
    }

    public void PlayGame () {
        SoundManager.Instance.Play("PressButton");

        MainUIController.IsHomeMenu = false;
        Application.LoadLevel("GameStart");
    }

    public void ShowHomeMenu () {
        SoundManager.Instance.Play("PressButton");
        
        MainUIController.IsHomeMenu = true;
        Application.LoadLevel("GameStart");
    }

    public void ShowGameInfo () {
        isPlaying = true;
        BackButtonController.CurrentGameStatus = GameStatus.PlayingGame;
        if (!inGameInformation.gameObject.activeSelf) inGameInformation.gameObject.SetActive(true);
        inGameInformation.Play();
    }

    /* Pause */
    public void PauseGame () {
        SoundManager.Instance.Play("PressButton");
        
        // Pausing is ignored unless ShowGameInfo has started play and ShowEndGameUI has not yet
        // ended it.
        if (isPlaying)
        {
            NGUIGameController.Instance.PauseGame(true);
            if (!pauseScreen.gameObject.activeSelf) pauseScreen.gameObject.SetActive(true);
            pauseScreen.Play();
            if (!resumeGameButton.gameObject.activeSelf) resumeGameButton.gameObject.SetActive(true);
            resumeGameButton.Play();
            isPausing = true;
        }
    }

    public void HidePauseScreen () {
        SoundManager.Instance.Play("PressButton");
        
        isPausing = false;
        pauseScreen.PlayReverse();
        resumeGameButton.PlayReverse();
    }

    /// <summary>
    /// HidePauseScreen only runs the closing tweens, so the game stays paused until this is called.
    /// </summary>
    public void OnPauseScreenHided () {
        NGUIGameController.Instance.PauseGame(false);
    }

    /* StartScreen */
    public void SetStartLabel (bool isShow) {
        startLabel.SetActive(isShow);
    }

    /* Rate */
    public void ShowRateMenu () {
        BackButtonController.CurrentGameStatus = GameStatus.RateMenu;
        SoundManager.Instance.Play("ShowPopup");

        if (!rateMenu.gameObject.activeSelf) rateMenu.gameObject.SetActive(true);
        rateMenu.Play();
    }

    public void HideRateMenu () {
        BackButtonController.CurrentGameStatus = GameStatus.EndGameMenu;

        // Returning from the rate menu reopens the end-game UI, which sets the status to
        // EndGameMenu again.
        ShowEndGameUI();
        rateMenu.PlayReverse();
    }

}
