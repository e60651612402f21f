/*
 * Schedules one local reminder notification when the app is paused or quits, and clears pending
 * notifications when this component starts and when the app resumes. The component survives scene
 * loads, so its pause and quit handlers keep running for the whole session. Scheduling and the
 * cancel on resume happen only while GameSave.IsNotificationOn is set; the cancel in Start does
 * not check it.
 */
using UnityEngine;

/// <summary>
/// Class for local message that remind user to come to play the game
/// </summary>
public class NotifyUser : MonoBehaviour {

    string Title = string.Empty;
    string Ncontent1 = string.Empty;
    string Ncontent2 = string.Empty;
    string Ncontent3 = string.Empty;

    void Start()
    {
        // Clears anything left over from an earlier session, so a reminder never fires while the
        // game is already open.
        EventNativePlugin.CancelAllNoticefication();
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (GameSave.IsNotificationOn)
        {
            // A true pauseStatus means the app is going to the background.
            if (pauseStatus)//quit
            {
                // Cancelling before adding means repeated pauses still leave only one pending
                // reminder.
                EventNativePlugin.CancelAllNoticefication();

                if (GameSave.IsNotificationOn)
                {
                    Ncontent1 = "Somebody died again! Come back to lead them to heaven!";
                    Title = Localization.Get("Out of Body");

                    EventNativePlugin.AddNoticfication(Title, Ncontent1, 3600, 0, false, false, false);
                }
            }
            else
            {
                // On resume the pending reminder is dropped, so it cannot appear while the player
                // is in the game.
                EventNativePlugin.CancelAllNoticefication();
            }
        }
    }

    void OnApplicationQuit()
    {
        if (GameSave.IsNotificationOn)
        {
            // Same steps as the pause path, for a quit that arrives without a pause.
            EventNativePlugin.CancelAllNoticefication();

            if (GameSave.IsNotificationOn)
            {
                Ncontent1 = "Somebody died again! Come back to lead them to heaven!";
                Title = Localization.Get("Out of Body");

                EventNativePlugin.AddNoticfication(Title, Ncontent1, 3600, 0, false, false, false);
            }
        }
    }
}
