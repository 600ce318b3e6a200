/*
 * Lazily creates one shared instance, which binds an Android Java class only when running on
 * Android. Asking for the startup URL calls a static Java method and passes the string to the
 * callback before returning.
 */
using System;
using UnityEngine;

/// <summary>
/// Android native app.
/// </summary>
public class AndroidNativeApp : INativeApp {
	
	private static AndroidNativeApp _instance;
	private AndroidNativeApp() {
        if (Application.platform != RuntimePlatform.Android)
            return;
        
        _mainActivity = new AndroidJavaClass("com.brilarex.fishing.BrowserActivity");
	}
	
    public static INativeApp Shared() {
		if (_instance == null) 
		{
			_instance = new AndroidNativeApp();
		}
		return _instance;
	}
	
	private static AndroidJavaObject _mainActivity = null;

	public void GetAppStartupUrl(System.Action<string> callback) {
		// This is a synchronous call, so the callback runs on the caller's thread before
		// GetAppStartupUrl returns.
		string url = _mainActivity.CallStatic<string>("getStartUpURL");
		callback(url);
	}

	public void QuitApplication()
	{
		Application.Quit();
	}
}
