using UnityEngine;
using iGUI;

/// <summary>
/// Binds the very long red big button and its label to the shared text button base.
/// </summary>
public class iGUISmartPrefab_ButtonBigRedVeryLongObject 
	: TextSmartButtonBase
{
	[HideInInspector] public iGUIButton Button = null;
	[HideInInspector] public iGUILabel ButtonLabel = null;

	protected override void BindComponents(out iGUIButton button, out iGUILabel textLabel)
	{
		button = Button;
		textLabel = ButtonLabel;
	}
}
