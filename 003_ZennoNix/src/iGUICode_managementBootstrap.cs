/*
 * Shows one of two loading images on Start, with the choice made by screen width. A width of 480
 * or less, or exactly 960, enables image480; any other width enables image1024. Awake stores the
 * instance for getInstance.
 */
using UnityEngine;
using ZennoNix;
using ZennoNix.Resources;
using ZennoNix.Catalog;
using iGUI;

public class iGUICode_managementBootstrap : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_managementBootstrap.instance = this;
	}

	public static iGUICode_managementBootstrap getInstance()
	{
		return iGUICode_managementBootstrap.instance;
	}

	private void Start()
	{
		if (Screen.currentResolution.width <= 480 || Screen.currentResolution.width == 960)
		{
			this.image480.enabled = true;
		}
		else
		{
			this.image1024.enabled = true;
		}
	}

	private static iGUICode_managementBootstrap instance;

	[HideInInspector]
	public iGUILabel label2;
	[HideInInspector]
	public iGUIImage image1024;
	[HideInInspector]
	public iGUIImage image480;
	[HideInInspector]
	public iGUIRoot root1;
}
