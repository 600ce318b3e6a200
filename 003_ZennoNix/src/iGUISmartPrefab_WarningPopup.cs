/*
 * Runs a warning dialog made of a message label and a row of big buttons created at runtime. Init
 * records the panel's width once into a static field, and that field sets the smallest width the
 * panel can have when buttons are laid out. SetButtonsCount must run before SetButton, because
 * SetButton indexes the button and action arrays that SetButtonsCount allocates. Every button
 * click goes through button_Click, which raises ButtonClicked with the button's index, then runs
 * that button's optional action, then plays a click sound.
 */
using System;
using System.Linq;
using System.Linq;
using UnityEngine;
using iGUI;


/// <summary>
/// Smart prefab for %WarningPopup% iGUI prefab.
/// </summary>
public class iGUISmartPrefab_WarningPopup:
    SmartObjectBase, iGUI.IDismissableDialog
{
#region Constants
	/// <summary>
	/// Label height the panel layout already allows for; any label height above this is added to
	/// the panel's height.
	/// </summary>
	private const int _baseLabelHeight = 23;
#endregion
	//--------------------------------------
#region Fields
	[HideInInspector]
	public iGUIPanel warningPopup;
	[HideInInspector]
	public iGUILabel warningTextLabel;
	[HideInInspector]
	public iGUIContainer warningButtonGizmo;
#endregion
	//--------------------------------------
#region Variables
    private iGUI.SmartPrefab<iGUISmartPrefab_ButtonBigObject>[] buttons; 
	private System.Action[] buttonActions;
    /// <summary>
    /// Static, so it is shared by every instance and holds the width recorded by the most recent
    /// Init.
    /// </summary>
    private static Single _originalWidth;
    
#endregion
#region Events
	public delegate void ButtonClickedDelegate(SmartObjectBase sender, int buttonIndex);
    
    public event System.Action<iGUI.IDismissableDialog> Dismissed;
    public event ButtonClickedDelegate ButtonClicked;
#endregion

    public iGUI.iGUIElement GetRootElement()
    {
        return warningPopup;
    }

    protected override void Init()
    {
        _originalWidth = this.warningPopup.getAbsoluteRect().width;
    }

    public void OnShow()
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.WarningPopup);
    }

    public void OnHide()
    {
    }

	//--------------------------------------
#region Public methods	
	public void SetTextMessage(String message)
	{
		warningTextLabel.label.text=message;
		warningTextLabel.refreshRect();
		// The growth is added to the panel's current height. For example, a label that wraps to 50
		// makes the panel 27 taller.
		if(warningTextLabel.rect.height>_baseLabelHeight)
		{
			warningPopup.setHeight(warningPopup.rect.height+
				                   warningTextLabel.rect.height-_baseLabelHeight);
		}
	}
	
	public void SetButtonsCount(Int32 buttonsCount)
	{
		// Detaches the previous buttons' elements before the arrays are replaced, so old buttons
		// do not stay on the panel.
		if(buttons!=null)
			foreach(var button in buttons)
				button.GuiElement.RemoveFromParent();
		
		buttons=new iGUI.SmartPrefab<iGUISmartPrefab_ButtonBigObject>[buttonsCount];
		buttonActions=new System.Action[buttonsCount];
		
        Rect popupRect = this.warningPopup.positionAndSize;
        // Three buttons give 126 * 3 + 30 = 408, and the panel takes that width only if it exceeds
        // the recorded original width. The 126 per button equals the 121 button width plus the 5
        // spacing passed below.
        popupRect.width = Math.Max(_originalWidth, (float)(126 * buttonsCount + 30));
        warningPopup.setPositionAndSize(popupRect);
        
		for(int number=0;number<buttonsCount;++number)
		{
			var button=iGUI.SmartPrefab<iGUISmartPrefab_ButtonBigObject>.Create(this.warningPopup);
			button.GuiElement.setWidth(121);
			// The helper returns positions for all buttonsCount buttons, and the element at index
			// number is used for this button.
			button.GuiElement.setPositionAndSize(
				GUIHelper.GetPositionFromGizmo(this.warningButtonGizmo,button.GuiElement,buttonsCount,5f,true)[number]);
			button.Script.Clicked+= button_Click;
			buttons[number]=button;
			// A button has no action until SetButton assigns one.
			buttonActions[number]=null;
		}
	}
	
	public void SetButton(Int32 buttonNumber,String buttonText)
	{
		SetButton(buttonNumber,buttonText,null);
	}
	
	public void SetButton(Int32 buttonNumber,String buttonText,
	                                  System.Action buttonAction)
	{
		// buttonNumber must lie between 0 and the count given to SetButtonsCount minus 1.
		buttons[buttonNumber].Script.SetLabel(buttonText);
		buttonActions[buttonNumber]=buttonAction;
	}
#endregion
#region Events handlers
	void button_Click (SmartObjectBase sender)
	{
		// Finds the clicked button by comparing each button's script with the sender.
		var buttonIndex=Array.FindIndex(buttons,x=>x.Script==sender);
		if(this.ButtonClicked!=null)
			this.ButtonClicked(this,buttonIndex);
		if(buttonActions[buttonIndex]!=null)
			buttonActions[buttonIndex]();
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick); 
	}
#endregion
}
