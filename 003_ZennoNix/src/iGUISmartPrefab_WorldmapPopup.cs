/*
 * Shows a world-map dialog with one pin per fishing location region: a red pin when the region is
 * available and a gray pin otherwise. Init wires the close button, loads the map image into the
 * container, creates the pins and then reports to the game events manager that the map opened.
 * m_regionsForPins lets the click handlers find the region behind the pin that was clicked.
 * Clicking a red pin opens the local map through the GUI director and then dismisses this popup,
 * so SetManagementGUIDirector must be called first. Clicking a gray pin shows an action sheet that
 * describes the unlock condition, placed at the pin's icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;


public class iGUISmartPrefab_WorldmapPopup:
    SmartObjectBase, iGUI.IDismissableDialog
{
#region Fields
    [HideInInspector]
    public iGUIPanel worldmapPopup;
	[HideInInspector]
	public iGUIContainer containerMap;
    [HideInInspector]
    public iGUIButton worldmapCrossButton;

    private ManagementGUIDirector m_guiDirector;
    /// <summary>
    /// Keyed by each pin's script, because that script is the sender passed to the Clicked
    /// handlers.
    /// </summary>
    private Dictionary<SmartObjectBase, FishingLocationRegion> m_regionsForPins = new Dictionary<SmartObjectBase, FishingLocationRegion>();
#endregion
#region Events
	public event System.Action<iGUI.IDismissableDialog> Dismissed;
#endregion

    public iGUI.iGUIElement GetRootElement()
    {
        return worldmapPopup;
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

#region Overriden methods

    /// <summary>
    /// Is called on smart object initialization (after its values and 
    /// GUI elements references have been set)
    /// </summary>
	protected override void Init()
	{
        worldmapCrossButton.clickCallback += crossButton_Click;
        // The image is anchored top-left with no scaling, in the same container where pins are
        // later placed by region coordinates.
        iGUIImageProxy.CreateImageProxyFromAsset(
            new ZennoNix.Catalog.XMLModel.Asset() {Path = "PicturesMaps/map_world"}, 
            this.containerMap, 
            iGUIImageProxy.AnchorPosition.TopLeft, 
            iGUIImageProxy.ScaleMode.NoScale);
        
        CreateRegionPins();
        // Runs only after every pin exists.
        ZennoNix.GameEventsManager.SharedInstance.OnWorldMapOpened();
    }

	private void CreateRegionPins()
	{
        FishingLocationRegion[] regions = CatalogManager.Shared.FishingLocationRegionsManager.GetFishingLocationRegions();
        foreach (var region in regions)
        {
            var isRegionAvailable = IsRegionAvailable(region);
            if (isRegionAvailable)
            {
                var pin = iGUI.SmartPrefab<iGUISmartPrefab_PinRedObject>.Create(this.containerMap);
                // Each pin is newly created, so its key is unique and Add does not hit a
                // duplicate.
                this.m_regionsForPins.Add(pin.Script, region);
                pin.GuiElement.setX(region.Location.X);
                pin.GuiElement.setY(region.Location.Y);
                pin.Script.Clicked += this.PinClickedUnlocked;
                pin.Script.Clicked += this.PlaySound;
            }
            else
            {
                var pin = iGUI.SmartPrefab<iGUISmartPrefab_PinGrayObject>.Create(this.containerMap);
                this.m_regionsForPins.Add(pin.Script, region);
                pin.GuiElement.setX(region.Location.X);
                pin.GuiElement.setY(region.Location.Y);
                pin.Script.Clicked += this.PinClickedLocked;
                pin.Script.Clicked += this.PlaySound;
            }
        }
	}

    private void PinClickedUnlocked(SmartObjectBase sender)
    {
        iGUISmartPrefab_LocalmapPopup localMapPopup = this.m_guiDirector.ShowLocalMap();
        FishingLocationRegion region = this.m_regionsForPins[sender];
        localMapPopup.SetRegion(region);
        // Reuses the close handler, which ignores its caller, to raise Dismissed and play a click
        // sound.
        this.crossButton_Click(null);
    }

    private void PinClickedLocked(SmartObjectBase sender)
    {
        var region = this.m_regionsForPins[sender];
        var checkResult = this.GetUnlockConditionForRegion(region);
        var actionSheet = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
        ShopAndInventoryHelper.FillActionSheetForCheckResult(checkResult, actionSheet.Script);
        actionSheet.Script.AutoSize();
        // Only gray pins subscribe this handler, so the cast matches the sender.
        var pinImageRect = ((sender as iGUISmartPrefab_PinGrayObject).IconImage).getAbsoluteRect();
        actionSheet.Script.SetPosition(pinImageRect);
    }

    private bool IsRegionAvailable(FishingLocationRegion region)
    {
        // Expects the region to have at least one location, because otherwise the lookup returns
        // null.
        return GetUnlockConditionForRegion(region).Result;
    }

    private UnlockConditionCheckingResult GetUnlockConditionForRegion(FishingLocationRegion region)
    {
        UnlockConditionCheckingResult result = null;

        // A region's status comes from its locations, filtered here by the region id they link to.
        FishingLocation[] locations = CatalogManager.Shared.FishingLocationsManager.GetAllFishingLocations();
        foreach (var location in locations)
        {
            if (!location.XmlModel.Region.RegionLink.id.Equals(region.XmlModel.id))
                continue;

            // Only the first result returned by the checker is used for each location.
            UnlockConditionCheckingResult locationResult = UnlockConditionChecker.CheckUnlockCondition(location.UnlockConditionVariants,
                GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile)[0];

            // The first passing location decides the result. With locations A failing and B
            // passing, B's result is returned. If A and C both fail, A's result is kept, so a gray
            // pin describes the first matching location's condition.
            if (locationResult.Result)
            {
                result = locationResult;
                break;
            }
            else if (result == null)
            {
                result = locationResult;
            }
        }

        return result;
    }

    private void PlaySound(SmartObjectBase sender)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    private void crossButton_Click(iGUI.iGUIElement caller)
    {
        if (this.Dismissed != null)
            this.Dismissed(this);

        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
#endregion
}
