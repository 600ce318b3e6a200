/*
 * Keeps the most recently awakened instance in a static field that getInstance returns.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_ObjItemGreenObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjItemGreenObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_ObjItemGreenObject getInstance()
	{
		return instance;
	}
}
