/*
 * Enables one loading image on Start based on the current resolution width, and keeps a static
 * instance for getInstance.
 */
using UnityEngine;
using iGUI;

public class iGUICode_minigameBootstrap : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_minigameBootstrap.instance = this;
	}

	public static iGUICode_minigameBootstrap getInstance()
	{
		return iGUICode_minigameBootstrap.instance;
	}

	private void Start()
	{
		// A width of 960 counts as small, like widths up to 480: 800 enables image1024, while 960
		// enables image480.
		if (Screen.currentResolution.width <= 480 || Screen.currentResolution.width == 960)
		{
			this.image480.enabled = true;
		}
		else
		{
			this.image1024.enabled = true;
		}
	}

	private static iGUICode_minigameBootstrap instance;

	[HideInInspector]
	public iGUIImage image1024;
	[HideInInspector]
	public iGUIImage image480;
	[HideInInspector]
	public iGUIContainer container1;
	[HideInInspector]
	public iGUILabel label1;
	[HideInInspector]
	public iGUIButton button1;
	[HideInInspector]
	public iGUIPanel panel1;
	[HideInInspector]
	public iGUIRoot root1;
}
