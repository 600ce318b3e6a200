using UnityEngine;
using iGUI;

/// <summary>
/// Binds the big blue button with the label inside and its label to the shared text button base.
/// </summary>
public class iGUISmartPrefab_ButtonBigBlueInsideObject 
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
