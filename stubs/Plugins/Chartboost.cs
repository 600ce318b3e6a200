// Stand-in for the Chartboost Android plug-in (ChartBoostAndroid, called from ChartboostManager).
// The ad service is not rebuilt: no interstitial is ever cached or shown.

public static class ChartBoostAndroid
{
    /// <summary>No ad service is asked, so the settings are not kept.</summary>
    public static void init(string appId, string appSignature) { }

    public static void onStart() { }

    /// <summary>No ad network is asked, so nothing is ever cached.</summary>
    public static bool hasCachedInterstitial(string location) { return false; }

    public static void cacheInterstitial(string location) { }

    /// <summary>Without a cached interstitial nothing is shown.</summary>
    public static void showInterstitial(string location) { }
}
