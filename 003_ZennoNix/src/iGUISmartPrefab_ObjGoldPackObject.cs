/*
 * Keeps the most recently awakened instance in a static field that getInstance returns.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_ObjGoldPackObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjGoldPackObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_ObjGoldPackObject getInstance()
	{
		return instance;
	}
}
