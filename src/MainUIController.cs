/*
 * Runs the home screen: it fades the main widgets, back button and play button in and out, shows
 * the gem-bonanza countdown, and covers the screen with a blocker during purchases and reloads.
 * The static IsHomeMenu, set before a scene load, decides in Start whether the home UI appears or
 * the object switches itself off for the end-game menu. The countdown label follows Timer's event
 * while the object is enabled. Play starts only after ActivatePlayButton(true) has been called.
 */
using UnityEngine;
using System.Collections;

public class MainUIController : MonoBehaviour {

    public static MainUIController Instance;

    public static bool IsHomeMenu = true;

    [SerializeField] private UITweenPopupAnimation[] mainUIs;
    [SerializeField] private UITweenPopupAnimation backButton;
    [SerializeField] private TweenAlpha playButton;

    [SerializeField] private UILabel countDownLabel;
    [SerializeField] private GameObject blocker;

    private bool isPlay = false;

    void Awake () {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
	    if (IsHomeMenu) {
            // The home UI appears after a 0.1 second delay rather than at once.
            StartCoroutine(ShowMainUI());
            BackButtonController.CurrentGameStatus = GameStatus.HomeMenu;
        }
	    else {
            BackButtonController.CurrentGameStatus = GameStatus.EndGameMenu;
            gameObject.SetActive(false);
        }
	}

    IEnumerator ShowMainUI () {
        yield return new WaitForSeconds(0.1f);
        ShowUI();
    }
    
    void OnEnable () {
        // Timer.Instance may be absent, so the event is joined only when it exists. The label is
        // filled either way from the saved values.
        if (Timer.Instance) Timer.Instance.GemBonanzaStatusUpdate += UpdateGemBonanzaUI;
        
        UpdateGemBonanzaUI();
    }

    void OnDisable () {
        if (Timer.Instance) Timer.Instance.GemBonanzaStatusUpdate -= UpdateGemBonanzaUI;
    }

    // Update's label and status
    void UpdateGemBonanzaUI () {
        if (Timer.IsGemBonanza) {
            countDownLabel.text = GameText.GemBonanza;
        } 
        else {
            countDownLabel.text = GameText.CountDownGemBonanza + " " + TimeFormater(Timer.GemBonanzaCountDown);
        } 
    }

    // Format Time
    string TimeFormater (int totalSeconds) {
        // Splits seconds into two-digit minutes and seconds: 754 gives 12:34 and 1200 gives 20:00.
        return (totalSeconds/60).ToString("00") + ":" + (totalSeconds%60).ToString("00");
    }
    
    public void ShowUI (bool isHideBackButton = true) {
        for (int i =0; i< mainUIs.Length; i++) {
            if (!mainUIs[i].gameObject.activeSelf) mainUIs[i].gameObject.SetActive(true);
            mainUIs[i].Play();
        }

        // ShowEndUI passes false here so the back button stays on screen.
        if (isHideBackButton) backButton.PlayReverse();
        if (!playButton.gameObject.activeSelf) playButton.gameObject.SetActive(true);
    }

    public void ShowEndUI () {
        ShowUI(false);
    }

    public void HideUI (bool isShowBackButton = true) {
        for (int i =0; i< mainUIs.Length; i++) {
            mainUIs[i].PlayReverse();
        }

        if (isShowBackButton) {
            if (!backButton.gameObject.activeSelf) backButton.gameObject.SetActive(true);
            backButton.Play();
        }
        playButton.PlayReverse();
    }

    public void PlayGame () {
        // This is ignored until ActivatePlayButton(true) is called. HideUI(false) fades the home
        // widgets out without bringing in the back button.
        if (isPlay) {
            HideUI(false);

            BackButtonController.CurrentGameStatus = GameStatus.Waiting;
            NGUIGameController.Instance.GoToWaitForTap();

            SoundManager.Instance.Play("PressButton");
        }
    }

    public void BackButtonClicked () {
        MenuController.Instance.HideMenu();
        SoundManager.Instance.Play("PressButton");
    }

    public void ShowBlocker (EventDelegate.Callback callback) {
        blocker.SetActive(true);
        UISpriteTweenAlpha blockerAlpha = blocker.GetComponent<UISpriteTweenAlpha>();
        // Fades the blocker to full opacity and hands the callback to the tween. RefreshGame uses
        // this to load the scene once the screen is covered.
        blockerAlpha.callback = callback;
        blockerAlpha.Play(1f);
    }

    public void ShowBlocker () {
        blocker.SetActive(true);
        UISpriteTweenAlpha blockerAlpha = blocker.GetComponent<UISpriteTweenAlpha>();
        // Fades to half opacity with no callback, blocking input while a purchase runs.
        blockerAlpha.Play(0.5f);
    }

    public void HideBlocker () {
        if (blocker.activeSelf) {
            UISpriteTweenAlpha blockerAlpha = blocker.GetComponent<UISpriteTweenAlpha>();
            blockerAlpha.Play(0f);
            blocker.SetActive(false);
        }
    }

    public void RefreshGame () {
        // Setting IsHomeMenu makes the reloaded scene open on the home screen.
        IsHomeMenu = true;
        ShowBlocker(() => {
            Application.LoadLevel("LoadingScene");
        });
    }

    public void ActivatePlayButton (bool isActivate) {
        isPlay = isActivate;
    }
}
