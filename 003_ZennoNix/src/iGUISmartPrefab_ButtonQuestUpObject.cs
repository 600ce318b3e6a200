/*
 * getInstance returns the instance whose Awake ran last, or null if none has awakened yet.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonQuestUpObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonQuestUpObject instance = null;

	public iGUISmartPrefab_ButtonQuestUpObject() {}

	private void Awake()
	{
		instance = this;
	}
	
	public static iGUISmartPrefab_ButtonQuestUpObject getInstance()
	{
		return instance;
	}
}
