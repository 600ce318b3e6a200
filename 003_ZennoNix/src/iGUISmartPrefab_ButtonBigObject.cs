using UnityEngine;
using iGUI;

/// <summary>
/// Binds the big button and its label to the shared text button base.
/// </summary>
public class iGUISmartPrefab_ButtonBigObject 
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
