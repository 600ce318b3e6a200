/*
 * Records itself in a static field on Awake, so getInstance returns the latest awakened instance,
 * or null before that.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonResourcesAddObject 
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonResourcesAddObject instance = null;

	public iGUISmartPrefab_ButtonResourcesAddObject()
	{
	}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonResourcesAddObject getInstance()
	{
		return instance;
	}
}
