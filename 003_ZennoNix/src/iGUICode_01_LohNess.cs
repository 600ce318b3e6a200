/*
 * Keeps references to the screen's root and container, exposes the last awakened instance
 * statically, and adjusts the screen scale on Start.
 */
using UnityEngine;
using iGUI;

public class iGUICode_01_LohNess : MonoBehaviour
{
	[HideInInspector]
	public iGUIContainer fishingScreen;
	
	[HideInInspector]
	public iGUIRoot root1;
	
	public static iGUICode_01_LohNess instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static iGUICode_01_LohNess getInstance ()
	{
		return instance;
	}
	
	public void Start ()
	{
		ScreenProperties.AdjustScreenScale();	
	}
}
