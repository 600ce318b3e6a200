/*
 * Represents a map slot that holds at most one MOBuilding. It shows a background sprite while
 * empty and a selection frame that doubles as its click button. Subclasses supply the catalog slot
 * data through GetSlotInfo and ownership through GetIsOwnedInternal. The slot type id chooses
 * sprite names in tk2d collections. UpdateSprites applies them, flips the frame to the slot's
 * orientation and caches the ids in serialized fields. IsSpriteUptodate compares those cached ids
 * with freshly computed ones. Clicks on the held building are re-raised as BuildingClicked
 * carrying the slot.
 */
using System.Linq;
using ZennoNix.Catalog;
using ZennoNix;
using ZennoNix.UserProfile;
using UnityEngine;
using System;
using log4net;

public abstract class MOBuildingSlot : MonoBehaviour
{
	public enum SlotOrientation
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

    /// <summary>
    /// INVALID_SPRITE_ID marks a sprite that should exist but could not be resolved, and it is
    /// drawn red. NO_SPRITE is what FindSpriteId returns when nothing is found; for the background
    /// it means no sprite is wanted.
    /// </summary>
    private const int INVALID_SPRITE_ID = -2;
    private const int NO_SPRITE = -1;
    private static ILog LOG = LogManager.GetLogger(typeof(MOBuildingSlot));

    /// <summary>
    /// Subclass GetSlotInfo treats index 0 or less as no slot, so indexes are 1-based.
    /// </summary>
    public const int INVALID_INDEX = 0;

    public event Action<MOBuildingSlot> Clicked;
    public event Action<MOBuildingSlot> BuildingClicked;

    public int index;
    public tk2dSprite background;
    public tk2dSprite selectionFrame;

    public SlotOrientation orientation;
    /// <summary>
    /// The orientation last applied by UpdateSprites; it is serialized so the up-to-date check
    /// survives saving.
    /// </summary>
    [SerializeField, HideInInspector]
    private SlotOrientation m_currentOrientation;

    [HideInInspector, SerializeField]
    private int m_selectionFrameSpriteId = INVALID_SPRITE_ID;

    [HideInInspector, SerializeField]
    private int m_backgroundSpriteId = INVALID_SPRITE_ID;

    private MOBuilding m_building;
    
    /// <summary>
    /// The setter moves the Clicked subscription to the new building and shows the background only
    /// when empty. Assigning the same building does nothing.
    /// </summary>
    public MOBuilding BuildingObject
    {
        get
        {
            return m_building;
        }
        set
        {
            if (m_building != value)
            {
                if (m_building != null)
                {
                    m_building.Clicked -= HandleBuildingClicked;
                }
                m_building = value;
                if (m_building != null)
                {
                    m_building.Clicked += HandleBuildingClicked;
                }
                SetBackgroundVisible(m_building == null);
            }
        }
    }
    
    public bool IsOccupied
    {
        get
        {
            return BuildingObject != null;
        }
    }

    public bool SelectionFrameVisible
    {
        get
        {
            return selectionFrame != null && selectionFrame.gameObject.active;
        }
        set
        {
            if (selectionFrame != null)
            {
                selectionFrame.gameObject.active = value;
            }
        }
    }

    public bool IsOwned
    {
        get
        {
            return GetIsOwnedInternal();
        }
    }

    protected MOBuildingSlot()
    {

    }

    /// <summary>
    /// Base slots count as owned; lake slots override this with the profile's lake ownership.
    /// </summary>
    protected virtual bool GetIsOwnedInternal()
    {
        return true;
    }

    private void SetBackgroundVisible(bool visible)
    {
        if (background != null)
        {
            background.gameObject.active = visible;
        }
    }

    public abstract BuildingSlot GetSlotInfo();

    /// <summary>
    /// True when the building's list of allowed slot types contains this slot's type.
    /// </summary>
    public bool IsSuitableForBuilding(Building buildingInfo)
    {
        BuildingSlotType type = GetSlotInfo().SlotType;
        return buildingInfo.BuildingSlotTypes.Contains(type);
    }
    
    /// <summary>
    /// The background shows only when the slot is empty, and the frame stays hidden until selected.
    /// </summary>
    public void Start()
    {
        SetBackgroundVisible(BuildingObject == null);
        SelectionFrameVisible = false;

        InitButton();
    }
    
    private void InitButton()
    {
        var button = selectionFrame.gameObject.AddComponent<tk2dButton>();
        button.ButtonPressedEvent += HandleFrameClicked;
        button.buttonUpSprite = string.Empty;
        button.buttonDownSprite = string.Empty;
        button.buttonPressedSprite = string.Empty;
    }

    /// <summary>
    /// Raises Clicked only while the site view accepts collider-button clicks.
    /// </summary>
    private void HandleFrameClicked(tk2dButton sender)
    {
        if (GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.HandlesClicksOnColliderButtons)
        {
            if (Clicked != null)
            {
                Clicked(this);
            }
        }
    }

    private void HandleBuildingClicked(MOBuilding building)
    {
        if (BuildingClicked != null)
        {
            BuildingClicked(this);
        }
    }

    /// <summary>
    /// Returns false once the orientation or the slot type has changed since the last
    /// UpdateSprites. Note that the out arguments are ordered selection first, then background.
    /// </summary>
    public bool IsSpriteUptodate()
    {
        int bgId;
        int selectId;
        GetSpriteIdsForSlot(out selectId, out bgId);

        return m_currentOrientation == orientation
            && m_selectionFrameSpriteId == selectId
            && m_backgroundSpriteId == bgId;
    }

    /// <summary>
    /// Keeps each magnitude and forces its sign; (2,-3,1) with false,true,true gives (-2,3,1).
    /// </summary>
    private Vector3 GetVectorSigned(Vector3 source, bool positiveX, bool positiveY, bool positiveZ)
    {
        return new Vector3(
            positiveX ? Mathf.Abs(source.x) : -Mathf.Abs(source.x),
            positiveY ? Mathf.Abs(source.y) : -Mathf.Abs(source.y),
            positiveZ ? Mathf.Abs(source.z) : -Mathf.Abs(source.z));
    }

    /// <summary>
    /// Maps the slot type id to sprite names; some types reuse one name for both sprites, others
    /// have no background. A missing selection name or an unfound sprite becomes INVALID_SPRITE_ID
    /// and is logged. A null background name becomes NO_SPRITE without logging.
    /// </summary>
    private void GetSpriteIdsForSlot(out int selectionSpriteId, out int backgroundSpriteId)
    {
        BuildingSlot buildingSlotType = GetSlotInfo();
        selectionSpriteId = INVALID_SPRITE_ID;
        backgroundSpriteId = INVALID_SPRITE_ID;

        string selectionSpriteName = null;
        string backgroundSpriteName = null;
        string slotTypeId = null;

        // When the slot info is null, both names stay null: the selection ends up INVALID and
        // logged, and the background ends up NO_SPRITE.
        if (buildingSlotType != null)
        {
            slotTypeId = buildingSlotType.SlotType.XmlModel.id;
            switch (buildingSlotType.SlotType.XmlModel.id)
            {
                case "buildingSlotType.income":
                    selectionSpriteName = "01 Income buildings";
                    backgroundSpriteName = "01 Income buildings";
                    break;

                case "buildingSlotType.baits":
                    selectionSpriteName = "02 Bait generators";
                    backgroundSpriteName = "02 Bait generators";
                    break;

                case "buildingSlotType.clients":
                    selectionSpriteName = "03 Client buildings";
                    backgroundSpriteName = null;
                    break;

                case "buildingSlotType.energy":
                    selectionSpriteName = "04 Energy buildings";
                    backgroundSpriteName = "04 Energy buildings";
                    break;

                case "buildingSlotType.smallLake":
                    selectionSpriteName = "05 Small lake income buildings";
                    backgroundSpriteName = null;
                    break;

                case "buildingSlotType.largeLake":
                    selectionSpriteName = "06 Large lake income buildings";
                    backgroundSpriteName = null;
                    break;

                case "buildingSlotType.misc":
                    selectionSpriteName = "07 ??ompetition";
                    backgroundSpriteName = "07 ??ompetition";
                    break;
                case "buildingSlotType.miscLostnFound":
                    selectionSpriteName = "11 Lost and found office";
                    backgroundSpriteName = null;
                    break;
                case "buildingSlotType.miscBreedingPond":
                    selectionSpriteName = "09 Fish tank";
                    backgroundSpriteName = null;
                    break;
                case "buildingSlotType.miscFishFarm":
                    selectionSpriteName = "08 Fish farm";
                    backgroundSpriteName = null;
                    break;
                case "buildingSlotType.miscFishLab":
                    selectionSpriteName = "10 Ichthyologist";
                    backgroundSpriteName = null;
                    break;

                // Roads and unknown types get no sprites, so their selection is logged as an
                // error.
                case "buildingSlotType.road":
                default:
                    selectionSpriteName = null;
                    backgroundSpriteName = null;
                    break;
            }
        }

        // Selection sprite
        if (selectionSpriteName == null)
        {
            selectionSpriteId = INVALID_SPRITE_ID;
            LOG.Error(string.Format("Selection sprite not set for slot type: {0}",
                 slotTypeId));
        }
        else
        {
            selectionSpriteId = tk2dHelper.FindSpriteId(selectionFrame.collection, selectionSpriteName);
            if (selectionSpriteId == NO_SPRITE)
            {
                selectionSpriteId = INVALID_SPRITE_ID;
                LOG.Error(string.Format("Selection sprite not found.\nslot type: {0}\ntried sprite name: {1}",
                    buildingSlotType.SlotType.XmlModel.id, selectionSpriteName));
            }
        }

        // Background sprite
        if (backgroundSpriteName == null)
        {
            backgroundSpriteId = NO_SPRITE;
        }
        else
        {
            backgroundSpriteId = tk2dHelper.FindSpriteId(background.collection, backgroundSpriteName);
            if (backgroundSpriteId == NO_SPRITE)
            {
                backgroundSpriteId = INVALID_SPRITE_ID;
                LOG.Error(string.Format("Background sprite not found.\nslot type: {0}\ntried sprite name: {1}",
                    buildingSlotType.SlotType.XmlModel.id, backgroundSpriteName));
            }
        }
    }

    /// <summary>
    /// An INVALID id shows the collection's first valid sprite tinted red. NO_SPRITE turns the
    /// background renderer off. TopRight negates x, the Bottom orientations negate y, and z stays
    /// positive. Build then refreshes both sprites.
    /// </summary>
    public void UpdateSprites()
    {
        GetSpriteIdsForSlot(out m_selectionFrameSpriteId, out m_backgroundSpriteId);
        var invalidSelectSpriteId = selectionFrame.collection.FirstValidDefinitionIndex;
        var invalidBgSpriteId = background.collection.FirstValidDefinitionIndex;

        if (m_selectionFrameSpriteId == INVALID_SPRITE_ID)
        {
            selectionFrame.spriteId = invalidSelectSpriteId;
            selectionFrame.color = Color.red;
        }
        else
        {
            selectionFrame.spriteId = m_selectionFrameSpriteId;
            selectionFrame.color = Color.white;
        }

        if (m_backgroundSpriteId == INVALID_SPRITE_ID)
        {
            background.renderer.enabled = true;
            background.spriteId = invalidBgSpriteId;
            background.color = Color.red;
        }
        else if (m_backgroundSpriteId == NO_SPRITE)
        {
            background.renderer.enabled = false;
            background.spriteId = invalidBgSpriteId;
            background.color = Color.white;
        }
        else
        {
            background.renderer.enabled = true;
            background.spriteId = m_backgroundSpriteId;
            background.color = Color.white;
        }

        // Recorded here so that IsSpriteUptodate matches right after this call.
        m_currentOrientation = orientation;
        switch (m_currentOrientation)
        {
            case SlotOrientation.TopLeft:
                selectionFrame.scale = GetVectorSigned(selectionFrame.scale, true, true, true);
                break;

            case SlotOrientation.TopRight:
                selectionFrame.scale = GetVectorSigned(selectionFrame.scale, false, true, true);
                break;

            case SlotOrientation.BottomLeft:
                selectionFrame.scale = GetVectorSigned(selectionFrame.scale, true, false, true);
                break;

            case SlotOrientation.BottomRight:
                selectionFrame.scale = GetVectorSigned(selectionFrame.scale, false, false, true);
                break;
        }

        selectionFrame.Build();
        background.Build();
    }

}
