/*
 * Keeps the most recently awakened instance in a static field that getInstance returns.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_ObjItemRedObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjItemRedObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_ObjItemRedObject getInstance()
	{
		return instance;
	}
}
