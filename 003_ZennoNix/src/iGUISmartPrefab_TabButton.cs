/*
 * Implements a tab button built from two button-and-label pairs, one for the selected state and
 * one for the unselected state. Only the pair that matches the current state is enabled. Clicking
 * either button plays a sound, runs an optional action and then raises Clicked. The selected state
 * itself changes only through the Selected setter.
 */
using UnityEngine;
using System;
using iGUI;

public class iGUISmartPrefab_TabButton : SmartObjectBase, ISelectable, IClickable, IDisplaysLabel, IAutoSizeable {

	#region Editor variables

	[HideInInspector]
	public iGUIContainer tabButtonContainer;

	[HideInInspector]
	public iGUILabel unselectedLabel;

	[HideInInspector]
	public iGUIButton unselectedButton;

	[HideInInspector]
	public iGUIButton selectedButton;

	[HideInInspector]
	public iGUILabel selectedLabel;

	#endregion

	private bool m_isSelected;
	private Action m_clickAction;

	protected override void Init()
	{
		m_isSelected = false;
		UpdateSelected();
		selectedButton.clickCallback += button_Click;
		unselectedButton.clickCallback += button_Click;
	}

	private void UpdateSelected () {
		unselectedLabel.enabled = (!m_isSelected);
		unselectedButton.enabled = (!m_isSelected);
		selectedLabel.enabled = m_isSelected;
		selectedButton.enabled = m_isSelected;
	}

	public event SmartObjectEventHandler Clicked;

	public bool Selected {
		get { return m_isSelected; }
		// Refreshes the visuals and raises SelectedChanged only when the value actually changes,
		// so setting the same value twice is silent.
		set {
			if(m_isSelected != value)
			{
				m_isSelected = value;
				UpdateSelected();

				if(SelectedChanged != null){
					SelectedChanged(this);
				}
			}
		}
	}

	public event SmartObjectEventHandler SelectedChanged;

	public void button_Click(iGUIElement caller)
	{
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);

		if (m_clickAction != null) {
			m_clickAction();
		}

		if (Clicked != null) {
			Clicked(this);
		}
	}

    public void SetLabel(string text)
    {
        selectedLabel.label.text = text;
        unselectedLabel.label.text = text;
    }

	public void SetClickAction(Action clickAction)
	{
		m_clickAction = clickAction;
	}

	/// <summary>
	/// Gives both labels the font loaded from Resources and measures the selected label's text. The
	/// container is sized to that width plus 8, so a 60-pixel text gives a 68-pixel tab.
	/// </summary>
	public void AutoSize()
	{
		Font arial11 = Resources.Load("ARLRDBD_11") as Font;
		selectedLabel.style.font = arial11;
		selectedLabel.refreshStyle();
		Vector2 textSize = selectedLabel.style.CalcSize(selectedLabel.label);
		unselectedLabel.style.font = selectedLabel.style.font;
		unselectedLabel.refreshStyle();
		
		tabButtonContainer.setWidth(textSize.x + 8);
		tabButtonContainer.refreshRect();
	}
}
