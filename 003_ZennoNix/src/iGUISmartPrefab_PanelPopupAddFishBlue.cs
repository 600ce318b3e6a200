/*
 * Awake stores the latest instance statically; getInstance returns it, or null before any Awake
 * ran.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_PanelPopupAddFishBlue : MonoBehaviour {
	
	static iGUISmartPrefab_PanelPopupAddFishBlue instance;

	void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_PanelPopupAddFishBlue getInstance()
	{
		return instance;
	}
}
