using UnityEngine;

/// <summary>
/// Bridges TapjoyPlugin events to the game. Earned TapPoints are added to GameSave.GemCount and
/// spent back from the Tapjoy balance, and tapPointsLabel holds the latest status text.
/// </summary>
public class TapjoyEventListener : MonoBehaviour, ITapjoyEvent {

    bool viewIsShowing = false;
    bool shouldTransition = false;
    string tapPointsLabel = System.String.Empty;

    private TapjoyEvent diectPlayEvent;
    private TapjoyEvent sampleEvent;

    /// <summary>
    /// Handlers are added only here, once per component, and all of them are removed in OnDisable.
    /// Any handler added here must also be removed there, because the plugin events are static and
    /// would keep calling a destroyed listener.
    /// </summary>
    void Awake () {
        // This sets up listeners for the Tapjoy SDK events.
        // Most of the handlers just log their results to the console.
        Debug.Log("C#: Awaking and adding Tapjoy Events");
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

        TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;

        TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;

        TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;

        TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;

        TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;

        TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened += HandleViewOpened;
        TapjoyPlugin.viewClosed += HandleViewClosed;

        TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
    }

    /// <summary>
    /// Pause and resume reach the plugin only while shouldTransition is false. When it is true, the
    /// plugin is not told.
    /// </summary>
    void OnApplicationPause(bool pause) {
        Debug.Log("C#: Application Pause: " + pause + " expected transition: " + shouldTransition);
        if (!shouldTransition) {
            if (pause) {
                TapjoyPlugin.AppPause();
            } else {
                TapjoyPlugin.AppResume();
            }
        }
    }

    void OnDisable () {
        // You should unsubscribe from all events when they are no longer needed.
        Debug.Log("C#: Disabling and removing Tapjoy Events");
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;

        TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;

        TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;

        TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;

        TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;

        TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;

        TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened -= HandleViewOpened;
        TapjoyPlugin.viewClosed -= HandleViewClosed;

        TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
    }

    public void HandleTapjoyConnectSuccess() {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
        // Once we are connected to Tapjoy we can get the users TapPoints balance.
        TapjoyPlugin.GetTapPoints();

        // The "video_unit" event is created only after a successful connect, with preload on so
        // its video is fetched before it is shown. Until then diectPlayEvent stays null.
        diectPlayEvent = new TapjoyEvent("video_unit", this);
        diectPlayEvent.EnablePreload(true);
        diectPlayEvent.Send();
    }

    public void HandleTapjoyConnectFailed() {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }

    void HandleGetTapPointsSucceeded(int points) {
        Debug.Log("C#: HandleGetTapPointsSucceeded: " + points);
        // This event handler is called when TapPoints have been successfully fetched. We call QueryTapPoints just
        // to return the cached value which we just received from the server.
        tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
    }

    public void HandleGetTapPointsFailed() {
        Debug.Log("C#: HandleGetTapPointsFailed");
    }

    public void HandleSpendTapPointsSucceeded(int points) {
        Debug.Log("C#: HandleSpendTapPointsSucceeded: " + points);
		// This event handler is called when TapPoints have been successfully spent.
        // We just call QueryTapPoints to read the locally cached value.
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
        GameSave.GemCount += points;
    }

    public void HandleSpendTapPointsFailed() {
        Debug.Log("C#: HandleSpendTapPointsFailed");
    }

    public void HandleAwardTapPointsSucceeded() {
        Debug.Log("C#: HandleAwardTapPointsSucceeded");
		// This event handler is called when TapPoints have been successfully awarded.
        // We just call QueryTapPoints to read the locally cached value.
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
    }

    public void HandleAwardTapPointsFailed() {
        Debug.Log("C#: HandleAwardTapPointsFailed");
    }

    // This event is called when the user has "earned" TapPoints, e.g. after they
    // have use a TJ Video Ad.
    public void HandleTapPointsEarned(int points) {
        Debug.Log("C#: CurrencyEarned: " + points);
        tapPointsLabel = "Currency Earned: " + points;
        // The earned amount is spent straight back from the Tapjoy balance. What the player keeps
        // is the GemCount in GameSave.
        TapjoyPlugin.SpendTapPoints(points);
        GameSave.GemCount += points;

        // The gem display is refreshed only when the theme scroll view exists and is active. A
        // missing or hidden one is not touched.
        if(ThemeScrollview.Instance != null && ThemeScrollview.Instance.gameObject.activeSelf)
        {
            ThemeScrollview.Instance.RefreshGem();
        }


        // By calling ShowDefaultEarnedCurrencyAlert, an alert will automatically appear
        // telling the user the number of TapPoints they have just earned.
        TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
    }

    //////////////////////////////
    // Full Screen Ad Callbacks //
    //////////////////////////////
    public void HandleGetFullScreenAdSucceeded() {
        Debug.Log("C#: HandleGetFullScreenAdSucceeded");
        // A fetched full-screen ad is shown at once.
        TapjoyPlugin.ShowFullScreenAd();
    }

    public void HandleGetFullScreenAdFailed() {
        Debug.Log("C#: HandleGetFullScreenAdFailed");
    }

    ////////////////////////////
    // Video Ad Event Methods //
    ////////////////////////////
    public void HandleVideoAdStarted() {
        Debug.Log("C#: HandleVideoAdStarted");
    }

    public void HandleVideoAdFailed() {
        Debug.Log("C#: HandleVideoAdFailed");
    }

    public void HandleVideoAdCompleted() {
        Debug.Log("C#: HandleVideoAdCompleted");
    }

    ///////////////////////////////////
    // Offerwall View Event Handlers //
    ///////////////////////////////////
    public void HandleViewOpened(TapjoyViewType viewType) {
        Debug.Log("C#: HandleViewOpened");
        viewIsShowing = true;
    }

    public void HandleViewClosed(TapjoyViewType viewType) {
        Debug.Log("C#: HandleViewClosed");
        viewIsShowing = false;
    }

    public void HandleShowOffersFailed() {
        Debug.Log("C#: HandleShowOffersFailed");
    }

    // Event sent whenever you successfully send a TJ Event request.
    public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable) {
        Debug.Log("C#: SendEventSucceeded, contentIsAvailable: " + contentIsAvailable + " for event: " + tapjoyEvent.GetName());
    }
    
    // Handle the Tapjoy SDK informing us that content is ready. The particular
    // TapjoyEvent that was sent is also provided.
    public void ContentIsReady(TapjoyEvent tapjoyEvent, int status) {
        Debug.Log ("C#: ContentIsReady for event: " + tapjoyEvent.GetName() + " with status: " + status);
    }

    // Called when there is an error sending the Tapjoy Event.
    public void SendEventFailed (TapjoyEvent tapjoyEvent, string error) {
        Debug.Log("C#: SendEventFailed for event: " + tapjoyEvent.GetName() + " with error: " + error);
    }

    // Sent whenever content is displayed to the user.
    public void ContentDidAppear(TapjoyEvent tapjoyEvent) {
        Debug.Log("C#: ContentDidAppear for event: " + tapjoyEvent.GetName());
    }

    // Sent whenever content is disappears from the user's view.
    public void ContentDidDisappear(TapjoyEvent tapjoyEvent) {
        Debug.Log("C#: ContentDidDisappear for event: " + tapjoyEvent.GetName());

        // Events are matched by name, so any "video_unit" event disappearing lands here. This
        // relies on diectPlayEvent having been set by an earlier connect success. A fresh
        // preloaded event is sent so the next video is ready.
        if (tapjoyEvent.GetName() == diectPlayEvent.GetName()) {
            diectPlayEvent = new TapjoyEvent("video_unit", this);
            diectPlayEvent.EnablePreload(true);
            diectPlayEvent.Send();
            tapPointsLabel = "Loading next direct play event.";
        }
    }

    // Sent whenever a Tapjoy Event session is completed.
    public void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest request) {

        Debug.Log("C#: DidRequestAction type:" + request.type
            + ", identifier:" + request.identifier
            + ", quantity:" + request.quantity);

        // call EventRequestCompleted if you want to cause the Direct Play
        // content to automatically disappear.
        request.EventRequestCompleted();
    }
}
