/*
 * Text button that shortens its label until it fits the button width minus 20 pixels of padding.
 */
using System;
using UnityEngine;

public partial class TextSmartButtonBase : SmartButtonBase, iGUI.IDisplaysLabel
{
	[NonSerialized]
	private iGUI.iGUIButton button;
	[NonSerialized]
	private iGUI.iGUILabel textLabel;

	protected sealed override void BindComponents(out iGUI.iGUIButton button)
	{
		button = this.button;
	}

	protected override void Init()
	{
		BindComponents(out this.button, out this.textLabel);
		base.Init();
	}
	
	public void SetLabel(string text)
	{
		float pad = 20;
		float width = button.rect.width;

		bool isFirstCut = true;
		string newText = text;
		// The first cut replaces the last character with "...", and each later cut drops the
		// character just before the ellipsis. For example, "Hello" becomes "Hell...", then
		// "Hel...", and so on until it fits.
		while (textLabel.style.CalcSize(new GUIContent(newText)).x > width - pad)
		{
			if (isFirstCut)
			{
				newText = newText.Remove(newText.Length - 1, 1);
				newText += "...";
				isFirstCut = false;
			}
			else
			{
				newText = newText.Remove(newText.Length - 4, 1);
			}
			
		}
		this.textLabel.label.text = newText;
	}
}
