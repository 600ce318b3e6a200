/*
 * Singleton around the Chartboost Android SDK. Initialization passes the Android app id and secret
 * and then calls onStart. After that, callers can cache an interstitial, check whether one is
 * cached and show it; every one of these calls passes null as its argument.
 */
using UnityEngine;
using log4net;

public class ChartboostManager : GameObjectGameSingleton<ChartboostManager>
{
	public string appIdiOS;
	public string appSecretiOS;
	
	public string appIdAndroid;
	public string appSecretAndroid;
	
	private static ILog LOG = LogManager.GetLogger(typeof(ChartboostManager));
	
	protected override void InitSingletonInstance()
	{
		ChartBoostAndroid.init(appIdAndroid, appSecretAndroid);
		ChartBoostAndroid.onStart();
	}
	
	void Update()
	{
	}
	
	public bool InterstitialCached()
	{
		return ChartBoostAndroid.hasCachedInterstitial(null);
	}
	
	public void CacheInterstitial()
	{
		ChartBoostAndroid.cacheInterstitial(null);
	}
	
	public void Interstitial()
	{
		LOG.Debug("Do Chartboost");
		
		ChartBoostAndroid.showInterstitial(null);
	}
}
