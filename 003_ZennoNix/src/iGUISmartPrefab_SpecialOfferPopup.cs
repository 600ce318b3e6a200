/*
 * Builds a special offer popup with two item objects placed side by side inside a gizmo area, and
 * hooks up its close button.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_SpecialOfferPopup : MonoBehaviour {

	[HideInInspector]
	public iGUIPanel specialOfferPopup;
	[HideInInspector]
	public iGUIButton specialOfferCrossButton;
	[HideInInspector]
	public iGUIContainer specialOfferGizmo;

	private static iGUISmartPrefab_SpecialOfferPopup instance;

	void Awake()
	{
		instance = this;
	}
	
	public static iGUISmartPrefab_SpecialOfferPopup getInstance()
	{
		return instance;
	}
	
	public void Start () 
	{
		specialOfferCrossButton.clickCallback += OnCrossButtonClick;

		var firstObject =  SmartPrefab<iGUISmartPrefab_ItemObject>.Create(specialOfferPopup);
		var secondObject =  SmartPrefab<iGUISmartPrefab_ItemObject>.Create(specialOfferPopup);

		// Asks for two slots spaced 20 apart, using the first item's element as the size template,
		// then gives one slot to each item.
		Rect[] positionsSpecialOffer = GUIHelper.GetPositionFromGizmo(specialOfferGizmo, firstObject.GuiElement, 2, 20, true);
		firstObject.GuiElement.setPositionAndSize(positionsSpecialOffer[0]);
		secondObject.GuiElement.setPositionAndSize(positionsSpecialOffer[1]);
	}
	
	public void OnCrossButtonClick(iGUIElement caller)
	{
	}
}
