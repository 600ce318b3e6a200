/*
 * Only holds references to a panel, its item container and four directional pointer images; no
 * behavior is defined here.
 */
using UnityEngine;
using IxleNor;
using iGUI;

public class iGUISmartPrefab_PopupPanel : SmartObjectBase
{
	[HideInInspector]
	public iGUIContainer itemContainer;
	
	[HideInInspector]
	public iGUIImage pointerDown;
	
	[HideInInspector]
	public iGUIImage pointerLeft;
	
	[HideInInspector]
	public iGUIImage pointerRight;
	
	[HideInInspector]
	public iGUIImage pointerUp;
	
	[HideInInspector]
	public iGUIPanel panel;
}
