/*
 * Holds button1; getInstance returns the instance whose Awake ran last, or null if none has run
 * yet.
 */
using UnityEngine;
using IxleNor;
using iGUI;

public class iGUISmartPrefab_PanelPopupBlue : UnityEngine.MonoBehaviour
{
	[HideInInspector]
	public iGUIButton button1;
	
	static iGUISmartPrefab_PanelPopupBlue instance;

	void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_PanelPopupBlue getInstance()
	{
		return instance;
	}
}
