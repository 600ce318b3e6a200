/*
 * Stores itself statically in Awake; getInstance returns the instance that awakened last, or null
 * before any did.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonToolsBlueLeftObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonToolsBlueLeftObject instance = null;

	public iGUISmartPrefab_ButtonToolsBlueLeftObject() {}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonToolsBlueLeftObject getInstance()
	{
		return instance;
	}
}
