/*
 * Singleton that wires the AdColony SDK into the game. On initialization it registers video and
 * reward callbacks and configures the SDK. Offer shows a rewarded video only when one is
 * available. Video start and finish pause and resume AudioManager, and a successful reward adds
 * its amount to the player's money through UserProfileManager.
 */
using UnityEngine;
using log4net;

public class AdColonyManager : GameObjectGameSingleton<AdColonyManager>
{
	public string version;
	public string appIdiOS;
	public string v4vcIdiOS;
	
	public string appIdAndroid;
	public string v4vcIdAndroid;

	private static ILog LOG = LogManager.GetLogger(typeof(AdColonyManager));
	
	protected override void InitSingletonInstance()
	{
		// The callbacks are assigned before Configure, so they are already in place for any event
		// the SDK raises after setup.
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.Configure(version, appIdAndroid, new string[] {v4vcIdAndroid});
	}
	
	void Update()
	{
	}
	
	public bool OfferAvailable()
	{
		return AdColony.IsV4VCAvailable(v4vcIdAndroid);
	}
	
	public void Offer()
	{
		if (OfferAvailable())
		{
			LOG.Debug("Do V4VC");
			AdColony.OfferV4VC(true, v4vcIdAndroid);
		}
		else
		{
			LOG.Debug("V4VC Not Available");
		}
	}
	
	void OnVideoStarted()
	{
		LOG.Debug("On Video Started");
		GameObjectGameSingleton<AudioManager>.GetInstance().Pause();
	}
	void OnVideoFinished()
	{
		LOG.Debug("On Video Finished");
		GameObjectGameSingleton<AudioManager>.GetInstance().Resume();
	}
	void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			LOG.Debug("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeMoney(amount);
		}
		else
		{
			LOG.Warn("V4VC FAILED!");
		}
	}
}
