/*
 * Holds a timer container with status and time labels, and exposes the last awakened instance
 * through a static getter.
 */
using UnityEngine;


public class iGUISmartPrefab_TimerObject : MonoBehaviour {

	
	[HideInInspector]
	public iGUI.iGUIContainer timerContainer;
	[HideInInspector]
	public iGUI.iGUILabel statusLabel;
	[HideInInspector]
	public iGUI.iGUILabel timeLabel;

	private static iGUISmartPrefab_TimerObject instance;

	void Awake()
	{
		instance = this;
	}
	
	public static iGUISmartPrefab_TimerObject getInstance()
	{
		return instance;
	}
	
	public void Start () 
	{
	}
	
}
