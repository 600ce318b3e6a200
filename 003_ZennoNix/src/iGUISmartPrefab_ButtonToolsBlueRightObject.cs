/*
 * getInstance returns the most recently awakened instance, since each Awake overwrites the static
 * field, and null before any Awake.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonToolsBlueRightObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonToolsBlueRightObject instance = null;

	public iGUISmartPrefab_ButtonToolsBlueRightObject() {}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonToolsBlueRightObject getInstance()
	{
		return instance;
	}
}
