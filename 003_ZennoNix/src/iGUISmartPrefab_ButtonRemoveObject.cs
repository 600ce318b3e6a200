/*
 * Holds the remove button's container, label and button fields, and exposes the last awakened
 * instance through getInstance, which is null before any Awake.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonRemoveObject
	: MonoBehaviour
{
	[HideInInspector] public iGUIContainer buttonRemoveContainer = null;
	[HideInInspector] public iGUILabel ButtonLabel = null;
	[HideInInspector] public iGUIButton Button = null;

	private static iGUISmartPrefab_ButtonRemoveObject instance = null;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonRemoveObject getInstance()
	{
		return instance;
	}

	public void Start()
	{
	}
}
