/*
 * Shows the result popup for a caught non-fish item. SetItemParams fills the name and collection
 * labels, picks the continue button's caption, and creates an experience reward and an item tile,
 * both positioned from gizmo containers. Init localizes the title, and AddDismissTapCallback
 * attaches the caller's handler to the continue button.
 */
using ZennoNix;
using ZennoNix.Catalog;

using iGUI;
using log4net;
using System.IO;
using UnityEngine;


using ZennoNix.Catalog.XMLModel;

/// <summary>
/// iGUISmartPrefabClass derived from base class SmartObjectBase.
/// All prefab instances must set and be bound to this type.
/// </summary>
public class iGUISmartPrefab_FishingResultItemPopup : SmartObjectBase, iGUI.IDialog
{
    #region Fields
	[HideInInspector]
	public iGUIPanel FishingResultItemPopup;
	[HideInInspector]
	public iGUIButton fishingResultFishCrossButton;
	[HideInInspector]
	public iGUIButton fishingResultItemContinueButton;
	[HideInInspector]
	public iGUIContainer	gizmoResourceIncome;
	[HideInInspector]
	public iGUILabel fishingResultItemContinueButtonLabel;
	[HideInInspector]
	public iGUILabel labelItemName;
	[HideInInspector]
	public iGUIContainer GizmoObjItemYellowObjectPanel;
	[HideInInspector]
	public iGUILabel labelCollection;
	[HideInInspector]
	public iGUIPanel panelSubstrateRed;
    #endregion

	#region Private fields

	/// <summary>
	/// Created anew under the popup's root panel on each SetItemParams call.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_IncomeResourceObject> m_experience;
	
	#endregion

    #region Public methods
	
	public iGUIElement GetRootElement()
	{
	    return FishingResultItemPopup;
	}

	#endregion
	
	#region Private methods

    protected override void Init()
    {
        FishingResultItemPopup.label.text 	= Localization.Translate("IDS_DIALOG_FISHING_RESULT_ITEM_TITLE");
    }

	public void OnShow()
	{
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.OtherPopups);
	}

	public void OnHide()
	{
	}

    public void AddDismissTapCallback(iGUIEventCallback callback)
    {
        fishingResultItemContinueButton.clickCallback += callback;
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

	public void SetItemParams(string catchableName, string collectionName,
		                      bool shouldRelease, int experience, Asset image)
	{
		labelItemName.label.text 		= catchableName;
		labelCollection.label.text		= collectionName;
		
        // shouldRelease only switches the continue button's caption between throwing the item away
        // and taking it. Both cases use the same button and callback.
        if (shouldRelease)
		{
			fishingResultItemContinueButtonLabel.label.text = Localization.Translate("IDS_DIALOG_FISHING_RESULT_ITEM_BUTTON_THROW");
		}
		else
		{
			fishingResultItemContinueButtonLabel.label.text = Localization.Translate("IDS_DIALOG_FISHING_RESULT_ITEM_BUTTON_TAKE");
		}
		
		m_experience = SmartPrefab<iGUISmartPrefab_IncomeResourceObject>.Create(FishingResultItemPopup);
		m_experience.GuiElement.setPositionAndSize(
					   GUIHelper.GetPositionFromGizmo(gizmoResourceIncome, m_experience.GuiElement));
		// The value has no plus sign here, so 15 shows as "15".
		m_experience.Script.SetValue(experience.ToString(), Currency.Experience);
		
		// The item tile is a child of the red substrate panel but takes its position from the
		// yellow gizmo, and it gets a yellow background.
		SmartPrefab<iGUISmartPrefab_ItemObject> item =
			SmartPrefab<iGUISmartPrefab_ItemObject>.Create(panelSubstrateRed);
        item.GuiElement.setPositionAndSize(
			GUIHelper.GetPositionFromGizmo(GizmoObjItemYellowObjectPanel, item.GuiElement));
		item.Script.SetItemImage(image);
        item.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Yellow);
	}
	
    #endregion
}
