/*
 * Base for clickable buttons. Init gets the button from the subclass's BindComponents and
 * registers two click callbacks, so a click runs the stored action, then raises Clicked, then
 * plays the click sound.
 */
using System;
using UnityEngine;

public partial class SmartButtonBase : SmartObjectBase, iGUI.IClickable
{
	[NonSerialized]
	private iGUI.iGUIButton button;

	public event iGUI.SmartObjectEventHandler Clicked;

	protected override void Init()
	{
		BindComponents(out button);
		button.clickCallback += new iGUI.iGUIEventCallback(button_Click);
		button.clickCallback += new iGUI.iGUIEventCallback(button_PlayClickSound);
	}

	void button_Click(iGUI.iGUIElement caller)
	{
		if (m_clickAction != null)
			m_clickAction();

		if (Clicked != null)
		{
			Clicked(this);
		}
	}

	void button_PlayClickSound(iGUI.iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound (AudioManager.Effects.ButtonClick);
	}

	private Action m_clickAction;
	/// <summary>
	/// Replaces any earlier action, and null turns it off.
	/// </summary>
	public void SetClickAction(Action clickAction)
	{
		this.m_clickAction = clickAction;
	}
}
