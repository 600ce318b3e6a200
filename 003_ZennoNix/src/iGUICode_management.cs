/*
 * Builds the management screen behind a loading image. Start runs as a coroutine: it shows a black
 * backdrop and an image chosen by resolution, then waits a frame. Next it creates the small-screen
 * or normal management prefab under the iGUI root, and after two more frames it removes the
 * loading images.
 */
using System.Collections;
using System.Collections.Generic;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Common;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUICode_management : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_management.instance = this;
	}

	public static iGUICode_management getInstance()
	{
		return iGUICode_management.instance;
	}

	private IEnumerator Start()
	{
		ScreenProperties.AdjustScreenScale();
		this.ShowLoadingImage();
		// Yielding for one frame lets the loading image draw before the screen prefab is created.
		yield return null;
		SmartPrefab<iGUISmartPrefab_ManagementScreen> screen;
		if (ScreenProperties.isDeviceHasSmallScreen())
		{
			screen = SmartPrefab<iGUISmartPrefab_ManagementScreen>.Create(iGUIRoot.instance, "iGUISmartPrefab_SmallManagementScreen");
		}
		else
		{
			screen = SmartPrefab<iGUISmartPrefab_ManagementScreen>.Create(iGUIRoot.instance);
		}
		screen.GuiElement.order = -1;
		yield return null;
		yield return null;
		this.HideLoadingImage();
		yield break;
	}

	public void ShowLoadingImage()
	{
		this.blackBack.enabled = true;
		// Widths of 480 or less, or exactly 960, use the 480 image; for example, 640 or 1024 use
		// the 1024 image.
		if (Screen.currentResolution.width <= 480 || Screen.currentResolution.width == 960)
		{
			this.image480.enabled = true;
		}
		else
		{
			this.image1024.enabled = true;
		}
	}

	public void HideLoadingImage()
	{
		// Both images and the backdrop are removed, whichever image was shown.
		this.image480.RemoveFromParent();
		this.image1024.RemoveFromParent();
		this.blackBack.RemoveFromParent();
	}

	private static iGUICode_management instance;

	[HideInInspector]
	public iGUIImage blackBack;
	[HideInInspector]
	public iGUIImage image1024;
	[HideInInspector]
	public iGUIImage image480;
}
