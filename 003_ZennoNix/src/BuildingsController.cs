/*
 * Drives building edits on the management map. Init collects the scene's slot objects, places
 * every building saved in the profile (on the field and in each lake) and then enters resource
 * gathering. Each mode installs two delegates: one for clicks on a slot and one for clicks on the
 * building in it. The slot event handlers only forward to whichever delegate is set. Create, move
 * and sell highlight candidate slots, wait for clicks and apply the change through MOBuilding and
 * the profile; then FinishEditBuildings clears the highlights and returns to gathering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;
using ManagementLogicDirector = ZennoNix.ManagementLogicDirector;

public class BuildingsController : MonoBehaviour
{
    /// <summary>
    /// Filled once in InitSlots; every highlight and deselect helper filters this array, so slots
    /// added to the scene later are not seen.
    /// </summary>
    MOBuildingSlot[] m_allSlots;
    bool m_initialized;
    private ManagementLogicDirector m_logicDirector;
    /// <summary>
    /// Receives slot clicks while set; when null, a slot click only plays the button sound.
    /// </summary>
    private Action<MOBuildingSlot> m_slotClickAction;
    /// <summary>
    /// Receives clicks on the building standing in a slot; when null, HandleSlotBuildingClicked
    /// falls back to the slot action for highlighted slots.
    /// </summary>
    private Action<MOBuildingSlot> m_slotBuildingClickAction;
    Mode m_currentMode = Mode.Idle;

    static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(BuildingsController));

    enum Mode
    {
        Idle,
        GatherResources,
        CreateBuilding,
        MoveBuilding,
        SellBuilding
    }

    /// <summary>
    /// True in every mode other than GatherResources, so Idle also counts as editing.
    /// </summary>
    public bool IsEditingBuildings
    {
        get
        {
            return m_currentMode != Mode.GatherResources;
        }
    }
     
    public void Start()
    {
    }

    /// <summary>
    /// Runs once; later calls are ignored. The director is stored first because SwitchMode uses its
    /// GUI director, and InitSlots must come before BeginGatherResourcesMode because
    /// DeselectAllSlots walks m_allSlots.
    /// </summary>
    public void Init(ManagementLogicDirector logicDirector)
    {
        if (!m_initialized)
        {
            m_logicDirector = logicDirector;
            InitSlots();
            LoadBuildingsFromProfile();
            m_initialized = true;

            BeginGatherResourcesMode();
        }
    }

    #region Init and Load

    private void InitSlots()
    {
        // Each slot gets both click handlers here, so later mode changes only swap delegates
        // instead of resubscribing.
        m_allSlots = (MOBuildingSlot[])FindSceneObjectsOfType(typeof(MOBuildingSlot));
        foreach (MOBuildingSlot slot in m_allSlots)
        {
            slot.Clicked += HandleSlotClicked;
            slot.BuildingClicked += HandleSlotBuildingClicked;
        }
    }

    /// <summary>
    /// A saved building whose slot has no scene object makes GetSlotObject throw a
    /// KeyNotFoundException from the dictionary, which stops the load.
    /// </summary>
    private void LoadBuildingsFromProfile()
    {
        UPProfile profile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
        var fieldBuildings = profile.Field.Buildings.Objects;
        foreach (var buildingInfo in fieldBuildings)
        {
            MOBuildingSlot slot = GetSlotObject(buildingInfo.Slot);
            MOBuilding.InstantiateBuilding(slot, buildingInfo);
        }

        var lakes = profile.Lakes.Objects;
        foreach (var lake in lakes)
        {
            var lakeBuildings = lake.Buildings.Objects;
            foreach (var buildingInfo in lakeBuildings)
            {
                MOBuildingSlot slot = GetSlotObject(buildingInfo.Slot);
                MOBuilding.InstantiateBuilding(slot, buildingInfo);
            }
        }
    }

    #endregion

    #region Slots
    /// <summary>
    /// Plays the click sound whether or not an action is installed, then forwards the slot to the
    /// current slot action.
    /// </summary>
    private void HandleSlotClicked(MOBuildingSlot sender)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);

        if (m_slotClickAction != null)
        {
            m_slotClickAction(sender);
        }
    }

    /// <summary>
    /// Three outcomes. An installed building action takes the click; otherwise a highlighted slot
    /// is treated as a slot click, so in move or sell mode tapping the building selects its slot;
    /// otherwise only the sound plays. Each path plays the sound exactly once, the middle one
    /// through HandleSlotClicked.
    /// </summary>
    private void HandleSlotBuildingClicked(MOBuildingSlot sender)
    {
        if (m_slotBuildingClickAction != null)
        {
            GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
            m_slotBuildingClickAction(sender);
            return;
        }

        if (sender.SelectionFrameVisible)
        {
            HandleSlotClicked(sender);
            return;
        }

        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    private void SetSlotClickAction(Action<MOBuildingSlot> action)
    {
        m_slotClickAction = action;
    }

    private void SetSlotBuildingClickAction(Action<MOBuildingSlot> action)
    {
        m_slotBuildingClickAction = action;
    }

    private Dictionary<BuildingSlot, MOBuildingSlot> m_slotInfoToObjectMap;

    private void InitSlotMapping()
    {
        m_slotInfoToObjectMap = new Dictionary<BuildingSlot, MOBuildingSlot>();
        MOBuildingSlot[] objects = (MOBuildingSlot[])FindSceneObjectsOfType(typeof(MOBuildingSlot));
        foreach (MOBuildingSlot obj in objects)
        {
            // Slot infos must be unique; the indexer assignment keeps the last object found for a
            // repeated slot info.
            IxleNor.Debug.Assert(!m_slotInfoToObjectMap.ContainsKey(obj.GetSlotInfo()));
            m_slotInfoToObjectMap[obj.GetSlotInfo()] = obj;
        }
    }

    private MOBuildingSlot GetSlotObject(BuildingSlot slotInfo)
    {
        if (m_slotInfoToObjectMap == null)
        {
            InitSlotMapping();
        }
        return m_slotInfoToObjectMap[slotInfo];
    }

    /// <summary>
    /// Candidates are unoccupied, owned and suitable for the building; they are highlighted here
    /// and returned so the caller can bring one into view.
    /// </summary>
    private MOBuildingSlot[] SelectAllValidSlotsForNewBuilding(Building buildingInfo)
    {
        MOBuildingSlot[] slots = m_allSlots
            .Where(x => !x.IsOccupied && x.IsOwned && x.IsSuitableForBuilding(buildingInfo))
            .ToArray();
        foreach (var slot in slots)
        {
            slot.SelectionFrameVisible = true;
        }
        return slots;
    }

    /// <summary>
    /// Leaves the camera alone if there are no candidates or any of them is already on screen;
    /// otherwise it sets zoom 0.33 and centres on the first candidate, keeping the camera's z.
    /// </summary>
    private void MakeSureOneOfSlotsIsVisible(MOBuildingSlot[] slots)
    {
        if (slots.Length == 0)
        {
            return;
        }

        CameraSetup setup = (CameraSetup)FindObjectOfType(typeof(CameraSetup));
        foreach (var slot in slots)
        {
            if (setup.IsWorldPointVisible(slot.transform.position))
            {
                return;
            }
        }
        
        setup.SetCameraZoom(0.33f);
        setup.SetCameraPositionXY(slots[0].transform.position);
    }

    private void DeselectAllSlots()
    {
        foreach (MOBuildingSlot slot in m_allSlots)
        {
            slot.SelectionFrameVisible = false;
        }
    }

    private void SelectAllOccupiedSlots()
    {
        var occupiedSlots = m_allSlots.Where(x => x.IsOccupied);
        foreach (MOBuildingSlot slot in occupiedSlots)
        {
            slot.SelectionFrameVisible = true;
        }
    }

    /// <summary>
    /// Targets are every owned, suitable slot except the source, occupied ones included, since
    /// MoveBuilding swaps when the destination holds a building.
    /// </summary>
    private void SelectAllValidSlotsForMovingBuilding(MOBuildingSlot slot)
    {
        Building building = slot.BuildingObject.BuildingInfo;
        MOBuildingSlot[] slots = m_allSlots
            .Where(x => x != slot && x.IsOwned && x.IsSuitableForBuilding(building))
            .ToArray();
        foreach (var otherSlot in slots)
        {
            otherSlot.SelectionFrameVisible = true;
        }
    }

    #endregion

    /// <summary>
    /// Leaving an edit mode for anything but Idle cancels the running operation first. Example: in
    /// MoveBuilding, BeginSellBuilding calls SwitchMode(SellBuilding), which cancels. The cancel
    /// goes through SwitchMode(Idle), which does not cancel and so ends the recursion, and then
    /// SwitchMode(GatherResources). The outer call then sets SellBuilding and the edit GUI.
    /// </summary>
    private void SwitchMode(Mode newMode)
    {
        switch (m_currentMode)
        {
            case Mode.Idle:
            case Mode.GatherResources:
                break;
            case Mode.CreateBuilding:
            case Mode.MoveBuilding:
            case Mode.SellBuilding:
                if (newMode != Mode.Idle)
                {
                    CancelBuildingOperation();
                }
                break;
        }

        m_currentMode = newMode;
        switch (m_currentMode)
        {
            case Mode.Idle:
            case Mode.GatherResources:
                m_logicDirector.GUIDirector.SetGeneralMode();
                break;
            case Mode.CreateBuilding:
            case Mode.MoveBuilding:
            case Mode.SellBuilding:
                m_logicDirector.GUIDirector.SetEditBuildingsMode();
                break;
        }
    }


    #region Gather Resources
    /// <summary>
    /// Clears highlights and leaves slot clicks unhandled, so in this mode only clicks on buildings
    /// do anything.
    /// </summary>
    private void BeginGatherResourcesMode()
    {        
        LOG.Debug("BeginGatherResourcesMode");

        SwitchMode(Mode.GatherResources);
        DeselectAllSlots();
        SetSlotClickAction(null);
        SetSlotBuildingClickAction(GatherResourcesFromBuilding);
    }

    /// <summary>
    /// Hands the click to the building's own feature processing; no sound here because
    /// HandleSlotBuildingClicked already played it.
    /// </summary>
    private void GatherResourcesFromBuilding(MOBuildingSlot slot)
    {
        slot.BuildingObject.FeaturesProcessClick();
    }
    #endregion

    #region Create Building

    /// <summary>
    /// The lambda captures building, so the next slot click builds it; clicks on existing buildings
    /// are ignored meanwhile.
    /// </summary>
    public void BeginCreateBuilding(Building building)
    {
        LOG.Debug("BeginCreateBuilding: " + building);
        SwitchMode(Mode.CreateBuilding);

        MOBuildingSlot[] validSlots = SelectAllValidSlotsForNewBuilding(building);
        MakeSureOneOfSlotsIsVisible(validSlots);
        SetSlotClickAction((slot) => CreateBuildingInSlot(slot, building));
        SetSlotBuildingClickAction(null);
    }

    /// <summary>
    /// Costs one energy and grants 10 experience, with the profile changes and the purchase placed
    /// between BeginUpdate and EndUpdate. Without enough energy nothing is built, but edit mode
    /// still ends. The flying text comes last because it reads the building now in the slot.
    /// </summary>
    private void CreateBuildingInSlot(MOBuildingSlot slot, Building building)
    {
        if (GameObjectSceneSingleton<ResourceSpendController>.GetInstance().CheckCanSpendEnergy(1))
        {
            GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
            GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeEnergy(-1);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.AddExperience(10);
            MOBuilding.BuyBuilding(slot, building);
            GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
            GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ConstructBuilding);
            
            CreateBuyFlyingText(slot.BuildingObject);
        }

        FinishEditBuildings();
    }

    /// <summary>
    /// Shows the buy price, in the currency the profile reports, as a negative amount at the
    /// building's bounds centre; a cost of 50 reads "-50".
    /// </summary>
    private void CreateBuyFlyingText(MOBuilding building)
    {
        int cost;
        iGUI.Currency costType;
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.GetBuildingBuyPrice(building.BuildingInfo, out cost, out costType);
        GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.CreateCurrencyFlyingText(building.GetBoundsCenter(), costType, string.Format("-{0}", cost));
    }

    #endregion

    #region Move building

    /// <summary>
    /// Two steps: the first click picks an occupied source slot, then HandleSelectedBuildingToMove
    /// rearms the slot action to pick the destination.
    /// </summary>
    public void BeginMoveBuilding()
    {
        LOG.Debug("BeginMoveBuilding!");
        SwitchMode(Mode.MoveBuilding);

        SelectAllOccupiedSlots();
        SetSlotClickAction(HandleSelectedBuildingToMove);
        SetSlotBuildingClickAction(null);
    }

    private void HandleSelectedBuildingToMove(MOBuildingSlot slot)
    {
        DeselectAllSlots();

        SelectAllValidSlotsForMovingBuilding(slot);
        SetSlotClickAction(selectedSlot => MoveBuilding(slot, selectedSlot));
        SetSlotBuildingClickAction(null);
    }

    /// <summary>
    /// When both slots are occupied the buildings trade places; otherwise the building goes to the
    /// empty destination.
    /// </summary>
    private void MoveBuilding(MOBuildingSlot source, MOBuildingSlot destination)
    {
        if (source.IsOccupied && destination.IsOccupied)
        {
            MOBuilding.SwapBuildings(source, destination);
        }
        else
        {
            MOBuilding.MoveBuilding(source, destination);
        }
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ConstructBuilding);
        FinishEditBuildings();
    }
    #endregion

    #region Sell building

    public void BeginSellBuilding()
    {
        LOG.Debug("BeginSellBuilding!");
        SwitchMode(Mode.SellBuilding);

        SelectAllOccupiedSlots();
        SetSlotClickAction(SellBuilding);
        SetSlotBuildingClickAction(null);
    }

    /// <summary>
    /// The flying text is made before MOBuilding.SellBuilding so it can still read the building's
    /// price and bounds.
    /// </summary>
    private void SellBuilding(MOBuildingSlot slot)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.RemoveBuilding);
        CreateSellFlyingText(slot.BuildingObject);
        MOBuilding.SellBuilding(slot.BuildingObject);
        FinishEditBuildings();
    }

    private void CreateSellFlyingText(MOBuilding building)
    {
        int cost;
        iGUI.Currency costType;
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.GetBuildingSellPrice(building.BuildingInfo, out cost, out costType);
        GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.CreateCurrencyFlyingText(building.GetBoundsCenter(), costType, string.Format("+{0}", cost));
    }

    #endregion

    public void CancelBuildingOperation()
    {
        LOG.Debug("CancelBuildingOperation!");
        FinishEditBuildings();
    }

    /// <summary>
    /// Resets highlights and both delegates, passes through Idle so no cancel is triggered, then
    /// re-enters gathering, which reinstalls the building click action.
    /// </summary>
    private void FinishEditBuildings()
    {
        DeselectAllSlots();
        SetSlotClickAction(null);
        SetSlotBuildingClickAction(null);
        SwitchMode(Mode.Idle);

        BeginGatherResourcesMode();
    }
}
