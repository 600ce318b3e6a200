/*
 * Keeps the most recently awakened instance in a static field that getInstance returns.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_ObjItemBlueObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjItemBlueObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_ObjItemBlueObject getInstance()
	{
		return instance;
	}
}
