/*
 * Gives the base text-button class this prefab's button and label; this.button tells the field
 * apart from the out parameter of the same name.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonSmallYellowObject
	: TextSmartButtonBase
{
	[HideInInspector] public iGUIButton button = null;
	[HideInInspector] public iGUILabel ButtonLabel = null;

	protected override void BindComponents(out iGUIButton button, out iGUILabel textLabel)
	{
		button = this.button;
		textLabel = ButtonLabel;
	}
}
