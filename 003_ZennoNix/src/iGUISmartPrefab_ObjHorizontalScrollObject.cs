/*
 * Wraps a pair of left and right buttons. Init forwards each button click as the LeftClicked or
 * RightClicked event with this object as the sender, and SetButtonsActive enables or disables each
 * button separately.
 */
using UnityEngine;

using iGUI;

using ZennoNix;

public class iGUISmartPrefab_ObjHorizontalScrollObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer objHorizontalScrollObject;

	[HideInInspector]
	public iGUIButton buttonLeft;

	[HideInInspector]
	public iGUIButton buttonRight;

	public event SmartObjectEventHandler LeftClicked;

	public event SmartObjectEventHandler RightClicked;

	protected override void Init()
	{
		buttonLeft.clickCallback +=
			(iGUIElement a) => 
		{
			LeftClicked(this);
		};
		buttonRight.clickCallback +=
			(iGUIElement a) => {
			RightClicked(this);
		};
	}

	public void SetButtonsActive(bool left, bool right)
	{
		buttonLeft.enabled = left;
		buttonRight.enabled = right;
	}
}
