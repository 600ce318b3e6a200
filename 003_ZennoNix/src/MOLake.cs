/*
 * A map lake: at Start it resolves the catalog lake from its reference and the player's lake state
 * from the profile, and wires its collider button to Clicked. If the state is missing at first,
 * each profile update retries the lookup until it is found. It also exposes its child lake slots
 * in name order and a centre point for placing things over the lake.
 */
using System;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.CatalogReferences;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;

public class MOLake : MonoBehaviour
{
    public LakeReference lakeReference;
    public Action<MOLake> Clicked;

    private MOLakeBuildingSlot[] m_slots;

    public Lake LakeInfo
    {
        get;
        private set;      
    }

    public UPLake LakeState
    {
        get;
        private set;
    }

    public MOLakeBuildingSlot[] Slots
    {
        get
        {
            if (m_slots == null)
            {
                // Gathered once on first access, then cached.
                m_slots = this.GetComponentsInChildren<MOLakeBuildingSlot>();

                // Sorted by string comparison of names, so "Slot10" comes before "Slot2".
                Array.Sort(m_slots, (MOLakeBuildingSlot slot1, MOLakeBuildingSlot slot2) => slot1.name.CompareTo(slot2.name));
            }
            return m_slots;
        }
    }

	void Start () 
    {
        LakeInfo = lakeReference.GetObject();

        // May be null here; HandleProfileUpdated fills it in once the profile has it.
        LakeState = GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.GetLakeState(LakeInfo);

	    ColliderButton button = GetComponentInChildren<ColliderButton>();
        IxleNor.Debug.Assert(button != null, "Button is null");
        button.Clicked += HandleButtonClicked;
        // Removed in OnDestroy, so a destroyed lake no longer receives profile updates.
        GameEventsManager.SharedInstance.UserProfileWasUpdated += HandleProfileUpdated;
	}

    void OnDestroy()
    {
        GameEventsManager.SharedInstance.UserProfileWasUpdated -= HandleProfileUpdated;
    }

    public void HandleProfileUpdated(UPProfile obj)
    {
        if (LakeState == null)
        {
            LakeState = GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.GetLakeState(LakeInfo);
        }
    }

    void HandleButtonClicked(ColliderButton obj)
    {
        if (GameObjectSceneSingleton<ManagementLogicDirector>.GetInstance().SiteView.HandlesClicksOnColliderButtons)
        {
            if (Clicked != null)
            {
                Clicked(this);
            }
        }
    }

    public Vector3 GetBoundsCenter()
    {
        // Prefers a direct child named "LakeCenter" and falls back to the lake's own position with
        // a warning.
        Transform lakeCenterObj = this.transform.FindChild("LakeCenter");
        if (lakeCenterObj != null)
        {
            return lakeCenterObj.position;
        }
        UnityEngine.Debug.LogWarning("No 'LakeCenter' object in lake: " + gameObject.name);
        return this.transform.position;
    }
}
