/*
 * Converts Unity's pixel screen size into virtual units by dividing it by a shared static
 * screenScale. AdjustScreenScale picks that scale from the DPI and passes it to iGUI, so Width,
 * Height and the small-screen checks use a scale of 1 until it has run.
 */
using UnityEngine;
using iGUI;

public static class ScreenProperties
{
	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(ScreenProperties));

	static float UBER_SMALL_SCREEN_VIRT_WIDTH = 480f;
	static float UBER_SMALL_SCREEN_VIRT_HEIGHT = 320f;
	static float SMALL_SCREEN_VIRT_WIDTH = 800f;
	static float SMALL_SCREEN_VIRT_HEIGHT = 600f;

	static float MIN_SCREEN_VIRT_WIDTH = 480f;
	static float MIN_SCREEN_VIRT_HEIGHT = 320f;
	static float BASE_DPI = 150f;
	static float screenScale = 1f;

	public static bool isDeviceHasSmallScreen()
	{
		return Height() < SMALL_SCREEN_VIRT_HEIGHT || Width() < SMALL_SCREEN_VIRT_WIDTH;
	}

	public static bool isDeviceHasUberSmallScreen()
	{
		return Height() <= UBER_SMALL_SCREEN_VIRT_HEIGHT || Width() <= UBER_SMALL_SCREEN_VIRT_WIDTH;
	}
	
	public static float Width()
	{
		return Screen.width/screenScale;
	}
	
	public static float Height()
	{
		return Screen.height/screenScale;
	}
	
	public static float DPI()
	{
		// Screen.dpi is 0 when Unity cannot read it, and BASE_DPI then gives an ideal scale of 1.
		return (Screen.dpi == 0) ? BASE_DPI : Screen.dpi;
	}
	
	public static float Scale()
	{
		return screenScale;
	}


	public static void AdjustScreenScale()
	{
		float idealScale = DPI() / BASE_DPI;
		// Rounds down to a half step: DPI 320 gives 2.13, doubled to 4.26 and floored to 4, so
		// 2.0.
		idealScale = Mathf.Floor(idealScale * 2)/2f;

		// Steps down by 0.5 while above 1 and keeps the first scale whose virtual size is at least
		// 480x320; 960x640 at 2.0 passes exactly. If none passes, nothing is changed.
		for(float scale = idealScale; scale > 1; scale -= 0.5f)
		{
			float virtWidth = Screen.width / scale;
			float virtHeight = Screen.height / scale;

			if(virtWidth >= MIN_SCREEN_VIRT_WIDTH && virtHeight >= MIN_SCREEN_VIRT_HEIGHT)
			{
				screenScale = scale;
				iGUI.iGUIRoot.setAllRootDpiScale(screenScale);
				LOG.Debug("Screen Scale is " + screenScale);
				return;
			}
		}

		LOG.Debug("Screen Scale is " + screenScale);
	}
}
