/*
 * Shows the result popup for a caught fish. SetFishParams fills in the image, name, weight and
 * badges, places an experience reward, adds a share button for notable catches, and builds the
 * take, sell and release buttons in the buttons container. The Add*TapCallback methods then attach
 * the caller's handlers to those buttons, so they must run after SetFishParams, because the
 * buttons only exist from that point. Init localizes the fixed title and badge captions, and
 * OnShow plays the popup sound.
 */
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using iGUI;
using log4net;
using System.IO;
using Minigame;
using UnityEngine;


/// <summary>
/// iGUISmartPrefabClass derived from base class SmartObjectBase.
/// All prefab instances must set and be bound to this type.
/// </summary>
public class iGUISmartPrefab_FishingResultFishPopup : SmartObjectBase, iGUI.IDialog
{
    #region Fields
	[HideInInspector]
	public iGUIPanel FishingResultFishPopup;
	[HideInInspector]
	public iGUIContainer fishingResultFishButtonsContainer;
	[HideInInspector]
	public iGUIContainer fishingResultFishPrizeGizmo;
	[HideInInspector]
	public iGUIPanel	panelRecordWeight;
	[HideInInspector]
	public iGUIPanel	panelTrothyWeight;
	[HideInInspector]
	public iGUILabel labelWeight;
	[HideInInspector]
	public iGUILabel labelItemName;
	[HideInInspector]
	public iGUILabel labelCollection;
	[HideInInspector]
	public iGUIImage iconRoe;
	[HideInInspector]
	public iGUIContainer imageCatchedFishContainer;
	[HideInInspector]
	public iGUILabel labelRecord;
	[HideInInspector]
	public iGUILabel labelTroothy;

    #endregion

	#region Private fields

	/// <summary>
	/// Reward and button prefabs are created in SetFishParams. The take and share buttons stay null
	/// unless their catch conditions hold.
	/// </summary>
	SmartPrefab<iGUISmartPrefab_IncomeResourceObject>		m_experience;
	SmartPrefab<iGUISmartPrefab_ButtonBigObject> 		m_takeButton;
	SmartPrefab<iGUISmartPrefab_ButtonBigCurrencyObject>	m_sellButton;
	SmartPrefab<iGUISmartPrefab_ButtonBigCurrencyObject>	m_releaseButton;
	SmartPrefab<iGUISmartPrefab_ButtonBigBlueInsideObject> 	m_shareButton;

	private const int DistanceBetweenThreeButtons = 50;
	private const int DistanceBetweenTwoButtons = 100;
	
	#endregion

    #region Public methods
	public iGUIElement GetRootElement()
	{
	    return FishingResultFishPopup;
	}

	public void OnShow()
	{
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.OtherPopups);
	}

	public void OnHide()
	{
	}

    #endregion

    #region Private methods
    protected override void Init()
    {
        FishingResultFishPopup.label.text 	= Localization.Translate("IDS_DIALOG_FISHING_RESULT_FISH_TITLE");
        labelRecord.label.text				= Localization.Translate("IDS_DIALOG_FISHING_RESULT_RECORD");
        labelTroothy.label.text				= Localization.Translate("IDS_DIALOG_FISHING_RESULT_TROTHY");
    }

    public void SetFishParams(string specieName, float weight, bool isHardRoe, bool isMonster, 
	                          bool isRecord, bool isTrothy,
							  int experience, int expBonus, int coinsBonus, Asset asset)
    {
		iGUIImageProxy.CreateImageProxyFromAsset(asset, imageCatchedFishContainer, iGUIImageProxy.AnchorPosition.Center,
		                                         iGUIImageProxy.ScaleMode.NoScale);
        
		// A catch counts as notable when any one of the monster, record or trophy flags is set,
		// and only then does the popup get a share button.
		bool isLegendaryFish = (isMonster || isRecord || isTrothy);
		labelItemName.label.text = specieName;
		SetSpecieWeight(weight);
		iconRoe.enabled 			= isHardRoe;
		// The collection label is hidden for every fish, whatever the flags.
		labelCollection.enabled 	= false;
		panelRecordWeight.enabled 	= isRecord;
		panelTrothyWeight.enabled 	= isTrothy;
		
		m_experience = SmartPrefab<iGUISmartPrefab_IncomeResourceObject>.Create(FishingResultFishPopup);
        // Experience is shown with a plus sign, so 15 becomes "+15".
        m_experience.Script.SetValue("+" + experience,Currency.Experience);

        // An ordinary catch puts the experience reward alone at the gizmo position.
        if (!isLegendaryFish)
        {
			m_experience.GuiElement.setPositionAndSize(
				GUIHelper.GetPositionFromGizmo(fishingResultFishPrizeGizmo, m_experience.GuiElement));
		}
		else
		{
			// For notable catches the gizmo is asked twice, with the same arguments, for a set of
			// positions. Element 0 goes to the experience reward and element 1 to the share
			// button, so both are laid out from one gizmo.
			m_experience.GuiElement.setPositionAndSize(
				GUIHelper.GetPositionFromGizmo(fishingResultFishPrizeGizmo, m_experience.GuiElement, 2, 70, true)[0]);
			
			m_shareButton = SmartPrefab<iGUISmartPrefab_ButtonBigBlueInsideObject>.Create(FishingResultFishPopup);
			m_shareButton.GuiElement.setPositionAndSize(
				GUIHelper.GetPositionFromGizmo(fishingResultFishPrizeGizmo, m_shareButton.GuiElement, 2, 70, true)[1]);
		}
		CreateDecisionButtons(expBonus, coinsBonus, isHardRoe);
    }
    
    /// <summary>
    /// Builds the decision buttons in the buttons container in a fixed order: take (only for hard
    /// roe), then sell with the coin bonus, then release with the experience bonus.
    /// </summary>
    private void CreateDecisionButtons(int expBonus, int coinsBonus, bool isHardRoe)
    {
        if (isHardRoe)
		{
        	m_takeButton = SmartPrefab<iGUISmartPrefab_ButtonBigObject>.Create(fishingResultFishButtonsContainer);
            m_takeButton.Script.SetLabel(Localization.Translate("IDS_DIALOG_FISHING_RESULT_BUTTON_TAKE"));
        }
        
        m_sellButton = SmartPrefab<iGUISmartPrefab_ButtonBigCurrencyObject>.Create(fishingResultFishButtonsContainer);
        // The bonus gets a plus sign and is paired with the coins currency, so a coinsBonus of 40
        // shows as "+40".
        m_sellButton.Script.SetLabel(Localization.Translate("IDS_DIALOG_FISHING_RESULT_BUTTON_SALE"), "+" + coinsBonus,
				                     Currency.Coins);
		m_releaseButton = SmartPrefab<iGUISmartPrefab_ButtonBigCurrencyObject>.Create(fishingResultFishButtonsContainer);
        m_releaseButton.Script.SetLabel(Localization.Translate("IDS_DIALOG_FISHING_RESULT_BUTTON_RELEASE"), "+" + expBonus,
				                        Currency.Experience);
    }

    private void SetSpecieWeight(float weight)
    {
        labelWeight.label.text = iGUIZennoNixHelper.FormatWeightString(weight);
    }

    /// <summary>
    /// Does nothing when the fish had no hard roe, because no take button was created.
    /// </summary>
    public void AddTakeFishTapCallback(iGUIEventCallback callback)
    {
		if(null != m_takeButton)
		{
        	m_takeButton.Script.Button.clickCallback += callback;
		}
    }

    /// <summary>
    /// SetFishParams must have run first. The sell and release buttons are created there for every
    /// fish and are not null-checked here.
    /// </summary>
    public void AddSellFishTapCallback(iGUIEventCallback callback)
    {
        m_sellButton.Script.Button.clickCallback += callback;
    }

    public void AddReleaseFishTapCallback(iGUIEventCallback callback)
    {
        m_releaseButton.Script.Button.clickCallback += callback;
    }
    
    /// <summary>
    /// Only notable catches have a share button; for any other catch the handler is dropped.
    /// </summary>
    public void AddShareTapCallback(iGUIEventCallback callback)
    {
		if(null != m_shareButton)
		{
        	m_shareButton.Script.Button.clickCallback += callback;
		}
    }
    #endregion
}
