/*
 * Unity component that reads the player's field map from the catalog and gives a cached array of
 * the building slot components among its children, sorted by name.
 */
using UnityEngine;
using ZennoNix.Catalog;
using api;

public class MOField : MonoBehaviour
{
	MOFieldBuildingSlot[] m_slots;

	public FieldMap	FieldMapData
	{
		get {
			return CatalogManager.Shared.PlayerSiteManager.FieldMap;
		}
	}

	public MOFieldBuildingSlot[]		Slots
	{
		get {
			// Slots are collected on first access only, so slots added as children later are not
			// included.
			if (m_slots == null)
			{
				m_slots = GetComponentsInChildren<MOFieldBuildingSlot>();
				// Names are compared as text, so "Slot10" sorts before "Slot2".
				System.Array.Sort(m_slots, delegate(MOFieldBuildingSlot slot1, MOFieldBuildingSlot slot2) {
					return slot1.name.CompareTo(slot2.name);
				});
			}
			return m_slots;
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
