/*
 * Regional map dialog. SetRegion titles the popup, draws the region's map image and places one pin
 * for each fishing location in that region. A pin is red when the first unlock-check result for
 * the player's profile passes and gray otherwise. A dictionary maps each pin script back to its
 * location, so the shared click handlers know which location was clicked. A red pin opens a single
 * location panel, replacing any panel already open; a gray pin opens an action sheet for the
 * unlock condition. SetManagementGUIDirector must be called before the back button or a red pin is
 * used, because both hand the stored director on.
 */
using System;
using System.Collections.Generic;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUISmartPrefab_LocalmapPopup : SmartObjectBase, IDialog, IDismissableDialog
{
    public event Action<IDismissableDialog> Dismissed;

	[HideInInspector] public iGUIPanel localmapPopup;
    [HideInInspector]
    public iGUIContainer containerMap;
    [HideInInspector]
    public iGUIButton localmapCrossButton;
    [HideInInspector]
    public iGUIButton localmapBackButton;

    private ManagementGUIDirector m_guiDirector;
    /// <summary>
    /// The location panel that is currently open, or null; at most one exists at a time.
    /// </summary>
    private SmartPrefab<iGUISmartPrefab_PanelLocationObject> m_panelObject;

    private FishingLocationRegion m_region;


    /// <summary>
    /// Keyed by the pin's script instance, which is the sender the pin click handlers receive.
    /// </summary>
    private Dictionary<SmartObjectBase, FishingLocation> m_locatoinsForPins = new Dictionary<SmartObjectBase, FishingLocation>();

    public iGUIElement GetRootElement()
    {
        return localmapPopup;
    }

    public void OnShow()
    {
    }

    public void OnHide()
    {
    }

    public void SetManagementGUIDirector(ManagementGUIDirector GUIDirector)
    {
        m_guiDirector = GUIDirector;
    }

	protected override void Init()
	{

        localmapCrossButton.clickCallback += crossButton_Click;
        localmapBackButton.clickCallback += backButton_Click;
    }

    public void SetRegion(FishingLocationRegion region)
    {
        m_region = region;

        localmapPopup.label.text = m_region.XmlModel.Name;

        iGUIImageProxy.CreateImageProxyFromAsset(m_region.XmlModel.MapImage, containerMap, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.NoScale);

        CreateLocationPins();
        
        GameEventsManager.SharedInstance.OnCountryMapOpened();
    }


    private void CreateLocationPins()
    {
        FishingLocation[] fishingLocations = CatalogManager.Shared.FishingLocationsManager.GetAllFishingLocations();

        foreach (FishingLocation fishingLocation in fishingLocations)
        {
            // Only locations whose region link id matches this region's id get a pin.
            if (fishingLocation.XmlModel.Region.RegionLink.id.Equals(m_region.XmlModel.id))
            {

                // Only the first entry of the check results decides whether the pin is red or
                // gray.
                UnlockConditionCheckingResult checkResult = UnlockConditionChecker.CheckUnlockCondition(fishingLocation.UnlockConditionVariants, GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile)[0];
                if (checkResult.Result)
                {
                    SmartPrefab<iGUISmartPrefab_PinRedObject> pin = SmartPrefab<iGUISmartPrefab_PinRedObject>.Create(containerMap);
                    m_locatoinsForPins.Add(pin.Script, fishingLocation);

                    pin.GuiElement.setX(fishingLocation.PinLocation.X);
                    pin.GuiElement.setY(fishingLocation.PinLocation.Y);

                    // Multicast order runs the panel handler first and then the click sound.
                    pin.Script.Clicked += PinClickedUnlocked;
                    pin.Script.Clicked += PlayClickSound;
                }
                else
                {
                    SmartPrefab<iGUISmartPrefab_PinGrayObject> pin = SmartPrefab<iGUISmartPrefab_PinGrayObject>.Create(containerMap);
                    m_locatoinsForPins.Add(pin.Script, fishingLocation);

                    pin.GuiElement.setX(fishingLocation.PinLocation.X);
                    pin.GuiElement.setY(fishingLocation.PinLocation.Y);

                    pin.Script.Clicked += PinClickedLocked;
                    pin.Script.Clicked += PlayClickSound;
                }
            }
        }
    }

    private void PlayClickSound(SmartObjectBase sender)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    private void PinClickedUnlocked(SmartObjectBase sender)
    {
        // Closes any open panel first, so the map never shows two panels.
        CheckRemovePanels();

        m_panelObject = SmartPrefab<iGUISmartPrefab_PanelLocationObject>.Create(containerMap);
        // The lambda reads m_panelObject when the panel is dismissed, not when it was created.
        m_panelObject.Script.Dismissed += a => { containerMap.removeElement(m_panelObject.GuiElement); m_panelObject = null;};
        FishingLocation fishingLocation = m_locatoinsForPins[sender];
        m_panelObject.Script.SetLocation(fishingLocation);
        m_panelObject.Script.SetManagementGUIDirector(m_guiDirector);
    }

    private void PinClickedLocked(SmartObjectBase sender)
    {
        // The condition is rechecked on click, so the action sheet reflects the profile as it is
        // at that moment.
        FishingLocation fishingLocation = m_locatoinsForPins[sender];
        UnlockConditionCheckingResult UlResult = UnlockConditionChecker.CheckUnlockCondition(fishingLocation.UnlockConditionVariants, GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile)[0];

		var actionSheet = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
		ZennoNix.ShopAndInventory.ShopAndInventoryHelper.FillActionSheetForCheckResult(UlResult, actionSheet.Script);
        actionSheet.Script.AutoSize();
		// The cast holds because only gray pins subscribe this handler. The sheet is placed at the
		// pin icon's on-screen rectangle.
		actionSheet.Script.SetPosition((sender as iGUISmartPrefab_PinGrayObject).IconImage.getAbsoluteRect());
    }

    private void CheckRemovePanels()
    {
        if (m_panelObject != null)
        {
            // The panel's cleanup runs before its element is removed from the map container.
            m_panelObject.Script.CleanupOnClose();
            containerMap.removeElement(m_panelObject.GuiElement);
            m_panelObject = null;
        }
    }

    private void crossButton_Click(iGUIElement caller)
    {
        if (Dismissed != null)
        {
            Dismissed(this);
        }    
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);        
	}

    private void backButton_Click(iGUIElement caller)
    {
        // Reuses the cross handler to raise Dismissed, which also plays a click, then opens the
        // world map and plays a second click.
        crossButton_Click(null);
        m_guiDirector.ShowWorldMap();
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

}
