/*
 * Keeps a static reference to the last instance whose Awake ran; getInstance returns it, or null
 * before any Awake.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonQuestDownObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonQuestDownObject instance = null;

	public iGUISmartPrefab_ButtonQuestDownObject() {}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonQuestDownObject getInstance()
	{
		return instance;
	}
}
