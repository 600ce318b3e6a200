/*
 * Holds references to a message cell's panel, buttons, images and label. Each Awake overwrites a
 * static field, so getInstance returns only the most recently awakened cell.
 */
using UnityEngine;

using iGUI;

public class iGUISmartPrefab_MessageCellObject : MonoBehaviour
{
	[HideInInspector]
	public iGUIPanel messageCell;

	[HideInInspector]
	public iGUIButton AcceptButton;

	[HideInInspector]
	public iGUIButton crossButton;

	[HideInInspector]
	public iGUIImage itemIconImage;

	[HideInInspector]
	public iGUIImage senderPortraitImage;

	[HideInInspector]
	public iGUILabel requestLabel;

	private static iGUISmartPrefab_MessageCellObject instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_MessageCellObject getInstance()
	{
		return instance;
	}

	public void Start()
	{
	}
}
