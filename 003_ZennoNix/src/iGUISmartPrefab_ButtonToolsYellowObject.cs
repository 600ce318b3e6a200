/*
 * Each Awake overwrites the static reference, so getInstance returns the last awakened instance,
 * or null beforehand.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonToolsYellowObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonToolsYellowObject instance = null;
	public iGUISmartPrefab_ButtonToolsYellowObject(){}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonToolsYellowObject getInstance()
	{
		return instance;
	}
}
