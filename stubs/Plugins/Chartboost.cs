// Stand-in for the Chartboost Android plug-in (ChartBoostAndroid, called from ChartboostManager).
// The ad service is not rebuilt: no interstitial is ever cached or shown unless a test's own call
// sets StandInInterstitialCached.

public static class ChartBoostAndroid
{
    /// <summary>Test hook: whether an interstitial is ready. False unless a test sets it.</summary>
    public static bool StandInInterstitialCached;

    /// <summary>No ad service is asked, so the settings are not kept.</summary>
    public static void init(string appId, string appSignature) { }

    public static void onStart() { }

    /// <summary>A null location is the default one; the stand-in has one cache for all locations.</summary>
    public static bool hasCachedInterstitial(string location) { return StandInInterstitialCached; }

    /// <summary>No ad network is asked, so nothing gets cached.</summary>
    public static void cacheInterstitial(string location) { }

    /// <summary>Shows the cached interstitial, which uses it up; without one nothing happens.</summary>
    public static void showInterstitial(string location) { StandInInterstitialCached = false; }
}
