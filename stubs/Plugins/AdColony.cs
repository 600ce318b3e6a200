// Stand-in for the AdColony plug-in (called from AdColonyManager): V4VC reward videos. The ad
// service is not rebuilt: no video is available and no reward is given unless a test's own call
// sets StandInVideoAvailable; then OfferV4VC plays one at once (started, finished, rewarded with
// StandInRewardAmount).

public static class AdColony
{
    public delegate void VideoStartedDelegate();
    public delegate void VideoFinishedDelegate();
    public delegate void V4VCResultDelegate(bool success, string name, int amount);

    // Assigned by the game, called by the plug-in.
    public static VideoStartedDelegate OnVideoStarted;
    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;

    /// <summary>Test hook: whether a reward video is available. False unless a test sets it.</summary>
    public static bool StandInVideoAvailable;

    /// <summary>Test hook: the reward a watched video gives.</summary>
    public static int StandInRewardAmount = 10;

    /// <summary>No ad service is asked, so the settings are not kept.</summary>
    public static void Configure(string version, string appId, params string[] zoneIds) { }

    public static bool IsV4VCAvailable(string zoneId) { return StandInVideoAvailable; }

    /// <summary>Plays the video of the zone if one is available; otherwise nothing happens.</summary>
    public static void OfferV4VC(bool showPopups, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId)) return;
        if (OnVideoStarted != null) OnVideoStarted();
        if (OnVideoFinished != null) OnVideoFinished();
        if (OnV4VCResult != null) OnV4VCResult(true, zoneId, StandInRewardAmount);
    }
}
