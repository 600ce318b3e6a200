/*
 * Turns a click on buttonToClick into the Clicked event, passing this object as sender; clicks are
 * ignored without subscribers.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_PinGrayObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIImage IconImage;
	
	[HideInInspector]
	public iGUIButton buttonToClick;
	
	public event SmartObjectEventHandler Clicked;
	
	protected override void Init()
	{
		buttonToClick.clickCallback += icon_Click;
	}
	
	private void icon_Click(iGUIElement caller)
	{ 
		if (Clicked != null)
			Clicked(this); 
	}
}
