// Stand-in for the Heyzap ad service: a fetched reward video plays through at once; interstitials
// are printed.
using UnityEngine;

namespace Heyzap
{
    /// <summary>
    /// Show sends show, incentivized_result_complete and hide to the one display listener in that
    /// order, or failed when nothing was fetched since the last Show.
    /// </summary>
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisher_id, int options) { Debug.Log("[heyzap] started"); }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;
        static bool available;

        internal static void Reset() { listener = null; available = false; }

        public static void SetDisplayListener(AdDisplayListener listener) { HZIncentivizedAd.listener = listener; }

        public static void Fetch()
        {
            available = true;
            Debug.Log("[heyzap] reward video fetched");
            Tell("available");
        }

        public static bool IsAvailable() { return available; }

        // Plays the video through; a new Fetch is needed after it.
        public static void Show()
        {
            if (!available)
            {
                Tell("failed");
                return;
            }
            available = false;
            Tell("show");
            Debug.Log("[heyzap] reward video played to the end");
            Tell("incentivized_result_complete");
            Tell("hide");
        }

        static void Tell(string state)
        {
            if (listener != null) listener(state, "");
        }
    }

    public class HZInterstitialAd
    {
        public static void Fetch() { Debug.Log("[heyzap] interstitial fetched"); }

        public static void Show() { Debug.Log("[heyzap] interstitial ad shown"); }
    }
}
