/*
 * Keeps a reference to a single container and publishes the last awakened instance through a
 * static getter.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_StatisticPopup : MonoBehaviour {
	
	[HideInInspector]
	public iGUIContainer container1;
	
	private static iGUISmartPrefab_StatisticPopup instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static iGUISmartPrefab_StatisticPopup getInstance()
	{
		return instance;
	}
}
