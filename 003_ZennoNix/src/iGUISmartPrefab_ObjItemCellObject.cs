/*
 * Keeps the most recently awakened instance in a static field that getInstance returns.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_ObjItemCellObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjItemCellObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_ObjItemCellObject getInstance()
	{
		return instance;
	}
}
