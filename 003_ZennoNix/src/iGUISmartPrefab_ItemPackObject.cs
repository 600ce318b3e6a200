/*
 * Card for a purchasable item pack that, on Init, places one buy-for-real button inside the pack
 * container at the spot the button gizmo marks. Each Awake stores the object in a static field, so
 * getInstance returns the most recently awakened instance, or null before any has awakened.
 */
using UnityEngine;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Common;
using iGUI;

public class iGUISmartPrefab_ItemPackObject : SmartObjectBase
{
	#region Сomponents
	[HideInInspector]
	public iGUIContainer
		itemPackContainer;
	[HideInInspector]
	public iGUIImage
		itemIconImage;
	[HideInInspector]
	public iGUILabel
		itemNameLabel;
	[HideInInspector]
	public iGUIContainer
		itemButtonsGizmo;

	#endregion

	private static iGUISmartPrefab_ItemPackObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ItemPackObject getInstance() 
	{
		return instance;
	}

	protected override void Init()
	{
		iGUI.SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject> button = iGUI.SmartPrefab<iGUISmartPrefab_ButtonBuyForRealObject>.Create(itemPackContainer);
		button.GuiElement.setPositionAndSize(GUIHelper.GetPositionFromGizmo(itemButtonsGizmo, button.GuiElement));
	}
}
