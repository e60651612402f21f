/*
 * Fills the result screen with the score, flight number and high score, and lays it out by whether
 * a reward video is on offer. With a video the video panel shows and the record block sits at y
 * 150; without one the panel hides and the block drops to y 50. A watched video adds 20 gems, and
 * the frame switches to the no-video layout when the video ends.
 */
using UnityEngine;

public class ResultScreenController : MonoBehaviour {

    public static ResultScreenController Instance;

    [SerializeField] private GameObject videoObject;
    [SerializeField] private GameObject recordObject;

    [SerializeField] private UILabel videoDescription;

    [SerializeField] private GameObject isGemBonus;
    [SerializeField] private GameObject newRecordObject;
    
    [SerializeField] private UILabel flightText;
    [SerializeField] private UILabel endScoreText;
    [SerializeField] private UILabel highScoreText;

    private Vector3 originalPosition = new Vector3 (0, 150, 0);
    private Vector3 noVideoPosition = new Vector3 (0, 50, 0);

    void Awake () {
        Instance = this;
    }
    
    void OnEnable () {
        SetFrame(PluginWrapper.Instance.IsRewardVideoAvaliable());
    }

    public void WatchVideo () {
        // When music is on, it is switched off for the video and turned back on in the callback.
        // When it is off, it is left alone.
        if (GameSave.IsMusicOn) {
            GameSave.IsMusicOn = false;
            PluginWrapper.Instance.ShowRewardVideo((isWatch) => {
                SetFrame(false);
                GameSave.IsMusicOn = true;
                if (isWatch) {
                    GameSave.GemCount += 20;
                }
            });
        }
        else {
            PluginWrapper.Instance.ShowRewardVideo((isWatch) => {
                SetFrame(false);
                if (isWatch) {
                    GameSave.GemCount += 20;
                }
            });
        }
    }
    
    public void SetFrame (bool isVideo) {
        if (videoObject.activeSelf != isVideo) videoObject.SetActive(isVideo);
        recordObject.transform.localPosition = isVideo? originalPosition : noVideoPosition;
    }

    public void UpdateInformation (int score, bool isNewRecord) {
        endScoreText.text = score.ToString();
        flightText.text = "Flight: #" + GameSave.FlightNum.ToString();
        highScoreText.text = "Highscore: " + GameSave.HighScore.ToString();

        if (newRecordObject.activeSelf != isNewRecord) newRecordObject.SetActive(isNewRecord);
    }

    public void ShowAd () {
        // Interstitials play from flight 10 onward on every fifth flight, such as 10, 15 and 20
        // but not 5 or 12, unless an in-app purchase was made.
        if (GameSave.FlightNum >= 10 && GameSave.FlightNum % 5 == 0 && !GameSave.IsInAppPurchased) {
            PluginWrapper.Instance.ShowInterstitialAd();
        }
    }

}
