/*
 * Runs the gem-bonanza countdown, which lasts 1200 seconds. The count is stored in PlayerPrefs
 * together with the last active time, so time spent away is subtracted on the next start. The
 * object survives scene loads and keeps the screen awake. During play it lowers the count once a
 * second and saves the time, and at zero it sets the bonanza flag; setting the flag to false
 * restarts the count at full length. Listeners follow the changes through GemBonanzaStatusUpdate.
 */
using UnityEngine;

public delegate void SimpleFuction ();
public class Timer : MonoBehaviour {
    
    public const int GemBonanzaMaxDuration = 1200;
    private int checkingPeroid = 1; // seconds
    public static Timer Instance;

    private float lastCheckingTime;
    private bool isCountDown = false;

    /// <summary>
    /// Starting with an empty delegate lets the event be raised without a null check.
    /// </summary>
    public event SimpleFuction GemBonanzaStatusUpdate = delegate {};

    public static bool IsGemBonanza {
        get {
            return (PlayerPrefs.GetInt("IS_GEM_BONANZA") == 1);
        }
        set {
            PlayerPrefs.SetInt("IS_GEM_BONANZA", value? 1 : 0);
            // Ending a bonanza needs Instance, because the reset runs on it.
            if (!value) Instance.ResetGemBonanzaCountDown();
        }
    }

    public static int GemBonanzaCountDown {
        get{
            return PlayerPrefs.GetInt("GEM_BONANZA", GemBonanzaMaxDuration);
        }
        set {
            PlayerPrefs. SetInt("GEM_BONANZA", value);
        }
    }

    public static int CurrentTime {
        get {
            return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        }
    } 

    public static int LastActiveTime {
        get {
            // With no saved time this falls back to now, so a first start counts zero seconds
            // away.
            return PlayerPrefs.GetInt("LAST_ACTIVE_TIME", CurrentTime);
        }
        set {
            PlayerPrefs.SetInt("LAST_ACTIVE_TIME", value);
        }
    }

    
    public static void UpdateLastActiveTime() {
        LastActiveTime = CurrentTime;
    }

    void Awake () {
        Instance = this;

       DontDestroyOnLoad(this);
       Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start () {
        if (!IsGemBonanza) {
            int elapsedTime = CurrentTime - LastActiveTime;
            // Away time is clamped to the range 0 to 1200. A count of 1000 becomes 700 after 300
            // seconds away, and becomes 0 after 2000 seconds away, which starts a bonanza.
            GemBonanzaCountDown = Mathf.Min(GemBonanzaMaxDuration, Mathf.Max(0, GemBonanzaCountDown - elapsedTime));

            if (GemBonanzaCountDown == 0) {
                IsGemBonanza = true;
            }
            else {
                lastCheckingTime = Time.realtimeSinceStartup;
                isCountDown = true;
            }
        }
    }

    void Update () {
        if (isCountDown) {
            float currentTime = Time.realtimeSinceStartup;
            // Counts down one second per elapsed check and saves the active time each time, so a
            // restart resumes from here. The time past the check carries over, so ticks keep to
            // real time.
            if (currentTime > lastCheckingTime + checkingPeroid) {
                UpdateLastActiveTime();
                // For example, a last check at 10.0 and a current time of 11.3 give a new check
                // time of 11.0.
                lastCheckingTime = currentTime - (currentTime - lastCheckingTime) % checkingPeroid;

                GemBonanzaCountDown -= checkingPeroid;

                if (GemBonanzaCountDown <= 0) {
                    isCountDown = false;
                    IsGemBonanza = true;
                }

                GemBonanzaStatusUpdate();
            }

        }
    }

    public void ResetGemBonanzaCountDown () {
        GemBonanzaCountDown = GemBonanzaMaxDuration;
        UpdateLastActiveTime();
        isCountDown = true;
    }

}
