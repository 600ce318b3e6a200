/*
 * Puts building objects into map slots and keeps three things in step: the scene object, the
 * two-way link between building and slot, and the player's profile. The static methods Buy,
 * Instantiate, Move, Swap and Sell change the scene first and then report the change to
 * UserProfileManager. Except for Buy, which records the purchase before spawning. Each building
 * picks the model variant that matches its slot's orientation and hooks that model's collider
 * button. It then caches the model's bounds centre, which anchors a ready icon and a countdown
 * label. Start builds the resource features, Update ticks them and toggles the icon, and
 * FeaturesProcessClick gathers resources or shows a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Management;
using ZennoNix.Resources;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;
using Debug = IxleNor.Debug;

public class MOBuilding : MonoBehaviour
{

    /// <summary>
    /// Raised from two sources: the inner model's collider button and the ready icon, each gated by
    /// its own SiteView flag. The owning slot subscribes through its BuildingObject setter.
    /// </summary>
    public event Action<MOBuilding> Clicked;
    /// <summary>
    /// Raised once for each feature whose GatherResources returns true during FeaturesProcessClick.
    /// </summary>
    public event Action ResourcesGathered;

	public enum Orientation
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

    /// <summary>
    /// Copied from the slot in UpdateOrientation; stays at the first enum value, TopLeft, until a
    /// slot is assigned.
    /// </summary>
    private Orientation m_orientation;
    /// <summary>
    /// The active model child whose ColliderButton carries the click subscription; its collider
    /// bounds give the icon anchor.
    /// </summary>
    private GameObject m_innerBuildingObject;
    private GuiImage3d m_readyIcon;
    private TimerLabel3d m_featureTimer;
    /// <summary>
    /// Cached world position used by GetIconPosition; it is the zero vector until
    /// OnOrientationUpdated first runs.
    /// </summary>
    private Vector3 m_boundsCenter;
    /// <summary>
    /// Filled in Start; Update and FeaturesProcessClick both iterate it, so they rely on Start
    /// having run.
    /// </summary>
    private BaseBuildingFeature[] m_features;

    public MOBuildingSlot SlotObject
    {
        get;
        private set;
    }

    public Building BuildingInfo
    {
        get;
        private set;
    }

    public UPBuilding BuildingState
    {
        get;
        private set;
    }

    /// <summary>
    /// The purchase is recorded in the profile first, and the returned state then drives the
    /// spawned scene object.
    /// </summary>
    public static MOBuilding BuyBuilding(MOBuildingSlot slotObject, Building buildingInfo)
    {
        var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance();
        var buildingState = profile.Buildings.BuyBuilding(buildingInfo, slotObject.GetSlotInfo());
        return InstantiateBuilding(slotObject, buildingState);
    }

    /// <summary>
    /// The component is fetched or added at once and its data fields are set before the slot is
    /// assigned. SetSlotForBuilding runs UpdateOrientation, and the load callback runs it again so
    /// the model's children are picked up once they exist.
    /// </summary>
    public static MOBuilding InstantiateBuilding(MOBuildingSlot slotObject, UPBuilding buildingState)
    {
        Debug.Assert(slotObject.IsSuitableForBuilding(buildingState.Type), "Not suitable slot for building", "slotObject:{0} buildingInfo:{1}", slotObject, buildingState.Type);

        GameObjectProxy proxy = GameObjectProxy.CreateGameObjectFromAsset(buildingState.Type.XmlModel.MapImage, HandleBuildingObjectLoaded);

        // Reuses the component if the load callback has already added one, so a building never
        // gets a second MOBuilding.
        var builingObj = GetOrCreateMOBuilding(proxy);
        builingObj.BuildingInfo = buildingState.Type;
        builingObj.BuildingState = buildingState;
        SetSlotForBuilding(builingObj, slotObject);
        return builingObj;
    }

    /// <summary>
    /// SlotObject must be set before UpdateOrientation, which returns early while it is null. The
    /// slot's setter hooks Clicked and hides the slot background.
    /// </summary>
    private static void SetSlotForBuilding(MOBuilding buildingObject, MOBuildingSlot slotObject)
    {
        Debug.Assert(!slotObject.IsOccupied, "Slot is not empty");
        Debug.Assert(slotObject.IsOwned, "Slot is not owned");

        buildingObject.transform.parent = slotObject.transform;
        buildingObject.transform.localPosition = Vector3.zero;
        buildingObject.SlotObject = slotObject;
        slotObject.BuildingObject = buildingObject;
        buildingObject.UpdateOrientation();
    }

    /// <summary>
    /// The source is cleared first, so its background reappears and its click handler is removed
    /// before the building is re-parented.
    /// </summary>
    public static void MoveBuilding(MOBuildingSlot source, MOBuildingSlot destination)
    {
        Debug.Assert(source.IsOccupied, "Source is empty");
        Debug.Assert(!destination.IsOccupied, "Destination is not empty");

        var building = source.BuildingObject;
        source.BuildingObject = null;
        SetSlotForBuilding(building, destination);
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.MoveBuilding(building.BuildingState, destination.GetSlotInfo());
    }

    public static void SwapBuildings(MOBuildingSlot source, MOBuildingSlot destination)
    {
        Debug.Assert(source.IsOccupied, "Source is empty");
        Debug.Assert(destination.IsOccupied, "Destination is empty");

        MOBuilding srcBuilding = source.BuildingObject;
        MOBuilding dstBuilding = destination.BuildingObject;
        
        // Both slots are emptied before reassignment because SetSlotForBuilding asserts that the
        // target slot is not occupied.
        source.BuildingObject = null;
        destination.BuildingObject = null;

        SetSlotForBuilding(dstBuilding, source);
        SetSlotForBuilding(srcBuilding, destination);
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.SwapBuildings(srcBuilding.BuildingState, dstBuilding.BuildingState);
    }

    /// <summary>
    /// Destroy takes effect later in the frame, so OnDestroy and FinalizeFeatures run afterwards.
    /// BuildingState is still readable for the profile call.
    /// </summary>
    public static void SellBuilding(MOBuilding building)
    {
        Debug.Assert(building != null);

        var slotObject = building.SlotObject;
        slotObject.BuildingObject = null;
        GameObject.Destroy(building.gameObject);
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.SellBuilding(building.BuildingState);
    }

    private static MOBuilding GetOrCreateMOBuilding(GameObjectProxy proxy)
    {
        MOBuilding mob = proxy.gameObject.GetComponent<MOBuilding>();
        if (mob == null)
        {
            mob = proxy.gameObject.AddComponent<MOBuilding>();
        }
        return mob;
    }

	/// <summary>
	/// Load callback: fetches or creates the component, then re-applies orientation now that the
	/// model's children are present.
	/// </summary>
	private static void HandleBuildingObjectLoaded(GameObjectProxy proxy)
	{
		MOBuilding mob = GetOrCreateMOBuilding(proxy);
		mob.UpdateOrientation();
	}


	/// <summary>
	/// Forwards the model's click only while the site view accepts collider-button clicks.
	/// </summary>
	private void HandleBuildingButtonClicked(ColliderButton button)
	{
		if (GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.HandlesClicksOnColliderButtons)
		{
            OnClicked();
		}
	}

    private void OnClicked()
    {
        if (Clicked != null)
        {
            Clicked(this);
        }
    }

    private void OnResourcesGathered()
    {
        if (ResourcesGathered != null)
        {
            ResourcesGathered();
        }
    }

	/// <summary>
	/// Moves the click subscription from the old inner object to the new one. Passing the current
	/// object does nothing, which avoids subscribing twice.
	/// </summary>
	private void SetInnerBuildingObject(GameObject innerBuildingObject)
	{
		if( m_innerBuildingObject != innerBuildingObject )
		{
			if (m_innerBuildingObject != null)
			{
				m_innerBuildingObject.GetComponent<ColliderButton>().Clicked -= HandleBuildingButtonClicked;
			}

			m_innerBuildingObject = innerBuildingObject;

			if( m_innerBuildingObject != null )
			{
				ColliderButton button = m_innerBuildingObject.GetComponent<ColliderButton>();
				if (button == null)
				{
					button = m_innerBuildingObject.AddComponent<ColliderButton>();
				}
				button.Clicked += HandleBuildingButtonClicked;
			}
		}
	}
	
	/// <summary>
	/// Maps the slot enum onto this enum by name. With a BuildingOrientation in the children, all
	/// four variants are hidden and the matching one is shown. For example, a BottomRight slot
	/// leaves only orientation.BottomRight active. Without one, the first child is used as it
	/// stands.
	/// </summary>
	private void UpdateOrientation()
	{
        // Covers the load callback firing before any slot is assigned.
        if (SlotObject == null)
        {
            return;
        }
        switch (SlotObject.orientation)
        {
            case MOBuildingSlot.SlotOrientation.TopLeft:
                m_orientation = MOBuilding.Orientation.TopLeft;
                break;
            case MOBuildingSlot.SlotOrientation.TopRight:
                m_orientation = MOBuilding.Orientation.TopRight;
                break;
            case MOBuildingSlot.SlotOrientation.BottomLeft:
                m_orientation = MOBuilding.Orientation.BottomLeft;
                break;
            case MOBuildingSlot.SlotOrientation.BottomRight:
                m_orientation = MOBuilding.Orientation.BottomRight;
                break;
        }

		BuildingOrientation orientation = GetComponentInChildren<BuildingOrientation>();
		GameObject innerBuildingObject = null;

		if (orientation == null)
		{
			// With no children the inner object stays null, and the bounds centre falls back to
			// transform.position.
			if( transform.GetChildCount() > 0 )
			{
				innerBuildingObject = transform.GetChild(0).gameObject;
			}
		}
		else
		{
			if (orientation.topLeft != null)
			{
				orientation.topLeft.gameObject.active = false;
			}
			if (orientation.topRight != null)
			{
				orientation.topRight.gameObject.active = false;
			}
			if (orientation.BottomLeft != null)
			{
				orientation.BottomLeft.gameObject.active = false;
			}
			if (orientation.BottomRight != null)
			{
				orientation.BottomRight.gameObject.active = false;
			}
			// The variant is picked only after all four are hidden, so exactly one stays active.
			switch (m_orientation)
			{
				case Orientation.TopLeft:
					innerBuildingObject = orientation.topLeft.gameObject;
					break;
				case Orientation.TopRight:
					innerBuildingObject = orientation.topRight.gameObject;
					break;
				case Orientation.BottomLeft:
					innerBuildingObject = orientation.BottomLeft.gameObject;
					break;
				case Orientation.BottomRight:
					innerBuildingObject = orientation.BottomRight.gameObject;
					break;
				default:
					break;
			}
			if (innerBuildingObject != null)
			{
				innerBuildingObject.active = true;
			}
		}

		SetInnerBuildingObject(innerBuildingObject);
		// Runs after the inner object is set, because the bounds are read from its collider.
		OnOrientationUpdated();
	}

	/// <summary>
	/// InitFeatures reads BuildingInfo and BuildingState, which InstantiateBuilding sets right
	/// after AddComponent and before Unity calls Start.
	/// </summary>
	void Start () 
    {
        InitFeatures();
	}

	void Update () 
    {
        UpdateFeatures();
	}

	void OnDestroy()
	{
        FinalizeFeatures();
	}

    /// <summary>
    /// Needs m_readyIcon, which InitIcon creates during Start.
    /// </summary>
    public void SetIconEnabled(bool enabled)
    {
        m_readyIcon.Visible = enabled;
    }

    private Vector3 GetIconPosition()
    {
        // The icon floats 50 units above the bounds centre; a centre of (10,0,5) gives (10,50,5).
        return GetBoundsCenter() + Vector3.up*50;
    }

    private void InitIcon()
    {
        Texture texture = (Texture)Resources.Load("building_done");

        Vector3 position = GetIconPosition();
        m_readyIcon = GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.CreateIcon(position, texture);
        m_readyIcon.Clicked += HandleReadyIconClicked;
    }
    
    /// <summary>
    /// Recomputes the anchor from the inner object's collider, then moves whichever of the icon and
    /// timer exist.
    /// </summary>
    private void OnOrientationUpdated()
    {
        if (m_innerBuildingObject != null)
        {
            m_boundsCenter = m_innerBuildingObject.collider.bounds.center;
        }
        else
        {
            m_boundsCenter = transform.position;
        }

        if (m_readyIcon != null)
        {
            m_readyIcon.Position = GetIconPosition();
        }

        if (m_featureTimer != null)
        {
            m_featureTimer.Position = GetIconPosition();
        }        
    }

    /// <summary>
    /// Adds one feature per CoinsIncome or BaitGeneration ability, in ability order, and ignores
    /// other abilities. A FishStockGeneration feature is added when the profile links this building
    /// to a lake. The icon is created first because UpdateFeatures toggles it.
    /// </summary>
    private void InitFeatures()
    {
        InitIcon();

        var features = new List<BaseBuildingFeature>();
        var siteView = GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView;
        foreach (var ability in BuildingInfo.Abilities)
        {
            if (ability is CoinsIncome)
            {
                features.Add(new CoinsIncomeBuildingFeature(this, siteView));
            }
            else if (ability is BaitGeneration)
            {
                features.Add(new BaitGenerationBuildingFeature(this, siteView));
            }
        }

        var lake = GameObjectGameSingleton<UserProfileManager>.GetInstance().Buildings.GetLakeOfBuilding(BuildingState);
        if( lake != null )
        {
            features.Add(new FishStockGenerationBuildingFeature(this, siteView));
        }

        m_features = features.ToArray();
    }

    /// <summary>
    /// Ticks every feature, but only resource-generation features decide the icon. It shows if any
    /// of their timers is ready; with no such features it stays hidden.
    /// </summary>
    private void UpdateFeatures()
    {
        bool someIsReady = false;
        foreach (var feature in m_features)
        {
            feature.Update();

            var res = feature as IResourceGenerationFeature;
            if (res != null)
            {
                if (res.Timer.IsReady)
                {
                    someIsReady = true;
                }
            }
        }
        UpdateFeatureIcon(someIsReady);
    }

    /// <summary>
    /// A ready feature is gathered, and a not-ready one shows a countdown. One click can do both
    /// for different features. ShowFeatureTimer keeps an existing label, so only the first
    /// not-ready feature's timer appears.
    /// </summary>
    public void FeaturesProcessClick()
    {
        foreach (var feature in m_features)
        {
            var res = feature as IResourceGenerationFeature;
            if (res != null)
            {
                if (res.Timer.IsReady)
                {
                    bool gatheredSuccessfully = res.GatherResources();
                    if (gatheredSuccessfully)
                    {
                        OnResourcesGathered();
                    }
                }
                else
                {
                    ShowFeatureTimer(res);
                }
            }
        }
    }

    /// <summary>
    /// Once something is ready, the countdown is hidden and dropped, so the next click on a
    /// not-ready feature creates a fresh one.
    /// </summary>
    private void UpdateFeatureIcon(bool someFeatureIsReady)
    {
        SetIconEnabled(someFeatureIsReady);
        if (someFeatureIsReady && m_featureTimer != null)
        {
            m_featureTimer.ForceHide(true);
            m_featureTimer = null;
        }
    }

    /// <summary>
    /// The label starts from the feature timer's elapsed and total values at this moment.
    /// </summary>
    private void ShowFeatureTimer(IResourceGenerationFeature resourceGeneration)
    {
        if (m_featureTimer == null)
        {
            m_featureTimer = GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.CreateTimerLabel(GetIconPosition(), resourceGeneration.Timer.TimeElapsed, resourceGeneration.Timer.TimeTotal, false);
        }
    }
    
    public Vector3 GetBoundsCenter()
    {
        return m_boundsCenter;
    }

    /// <summary>
    /// Nulls both references after release, so a repeated call does nothing.
    /// </summary>
    private void FinalizeFeatures()
    {
        if (m_readyIcon != null)
        {
            m_readyIcon.Destroy();
            m_readyIcon = null;
        }
        if (m_featureTimer != null )
        {
            m_featureTimer.ForceHide(true);
            m_featureTimer = null;
        }
    }

    /// <summary>
    /// Icon clicks use the GUI-element flag, not the collider-button flag used for the model.
    /// </summary>
    private void HandleReadyIconClicked(GuiImage3d sender)
    {
        if (GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.HandlesClicksOnGUIElements)
        {
            OnClicked();
        }
    }
}
