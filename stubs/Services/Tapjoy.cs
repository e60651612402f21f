// Stand-in for the Tapjoy SDK: connect, a points balance that starts at 0, an offer wall that
// completes one offer worth 10 points, and events that answer their listener at once.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TapjoyPlugin keeps one static balance, cleared along with every event by Reset: ShowOffers adds
/// 10 and raises viewOpened, tapPointsEarned and viewClosed in that order, and SpendTapPoints
/// subtracts and reports the new balance. TapjoyEvent.Send reports success with content available
/// and, if preload was enabled, ContentIsReady with status 1.
/// </summary>
public enum TapjoyViewType { OFFERWALL }

public interface ITapjoyEvent
{
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);

    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);

    void ContentDidAppear(TapjoyEvent tapjoyEvent);

    void ContentDidDisappear(TapjoyEvent tapjoyEvent);

    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest request);
}

public class TapjoyEventRequest
{
    public int type;
    public string identifier;
    public int quantity;

    public void EventRequestCompleted() { Debug.Log("[tapjoy] request " + identifier + " completed"); }
}

public class TapjoyEvent
{
    readonly string name;
    readonly ITapjoyEvent callback;
    bool preload;

    public TapjoyEvent(string eventName, ITapjoyEvent callback) { name = eventName; this.callback = callback; }

    public void EnablePreload(bool enable) { preload = enable; }

    public void Send()
    {
        callback.SendEventSucceeded(this, true);
        if (preload) callback.ContentIsReady(this, 1);
    }

    public string GetName() { return name; }
}

public class TapjoyPlugin
{
    static int balance;

    public static event Action connectCallSucceeded;
    public static event Action connectCallFailed;
    public static event Action<int> getTapPointsSucceeded;
    public static event Action getTapPointsFailed;
    public static event Action<int> spendTapPointsSucceeded;
    public static event Action spendTapPointsFailed;
    public static event Action awardTapPointsSucceeded;
    public static event Action awardTapPointsFailed;
    public static event Action<int> tapPointsEarned;
    public static event Action getFullScreenAdSucceeded;
    public static event Action getFullScreenAdFailed;
    public static event Action videoAdStarted;
    public static event Action videoAdFailed;
    public static event Action videoAdCompleted;
    public static event Action<TapjoyViewType> viewOpened;
    public static event Action<TapjoyViewType> viewClosed;
    public static event Action showOffersFailed;

    internal static void Reset()
    {
        balance = 0;
        connectCallSucceeded = null; connectCallFailed = null; getTapPointsSucceeded = null; getTapPointsFailed = null;
        spendTapPointsSucceeded = null; spendTapPointsFailed = null; awardTapPointsSucceeded = null; awardTapPointsFailed = null;
        tapPointsEarned = null; getFullScreenAdSucceeded = null; getFullScreenAdFailed = null; videoAdStarted = null;
        videoAdFailed = null; videoAdCompleted = null; viewOpened = null; viewClosed = null; showOffersFailed = null;
    }

    public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags)
    {
        Debug.Log("[tapjoy] connected");
        if (connectCallSucceeded != null) connectCallSucceeded();
    }

    public static void AppPause() { Debug.Log("[tapjoy] app paused"); }

    public static void AppResume() { Debug.Log("[tapjoy] app resumed"); }

    public static void GetTapPoints()
    {
        if (getTapPointsSucceeded != null) getTapPointsSucceeded(balance);
    }

    public static int QueryTapPoints() { return balance; }

    public static void SpendTapPoints(int points)
    {
        balance -= points;
        Debug.Log("[tapjoy] spent " + points + " points, " + balance + " left");
        if (spendTapPointsSucceeded != null) spendTapPointsSucceeded(balance);
    }

    public static void ShowDefaultEarnedCurrencyAlert() { Debug.Log("[tapjoy] alert: you earned points"); }

    public static void ShowFullScreenAd() { Debug.Log("[tapjoy] full-screen ad shown"); }

    public static void ActionComplete(string actionID) { Debug.Log("[tapjoy] action complete: " + actionID); }

    public static void ShowOffers()
    {
        Debug.Log("[tapjoy] offer wall opened");
        if (viewOpened != null) viewOpened(TapjoyViewType.OFFERWALL);
        balance += 10;
        Debug.Log("[tapjoy] offer completed: 10 points");
        if (tapPointsEarned != null) tapPointsEarned(10);
        Debug.Log("[tapjoy] offer wall closed");
        if (viewClosed != null) viewClosed(TapjoyViewType.OFFERWALL);
    }
}
