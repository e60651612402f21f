// Part of the stand-ins: puts every stand-in back as a new start finds it, for Host.Reset.
namespace UnityEngine
{
    internal static class Stands
    {
        internal static void Reset()
        {
            AndroidDevice.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            Heyzap.HZIncentivizedAd.Reset();
            Prime31.GoogleIAB.Reset();
            FB.Reset();
            TapjoyPlugin.Reset();
            Localization.Reset();
        }
    }
}
