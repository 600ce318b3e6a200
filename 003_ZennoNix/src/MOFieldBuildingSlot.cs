/*
 * A building slot placed under an MOField: it finds the field on its parent lazily and reads its
 * catalog slot from the field's map data by index.
 */
using log4net;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Management;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;

public class MOFieldBuildingSlot : MOBuildingSlot
{
    private static ILog LOG = LogManager.GetLogger(typeof(MOFieldBuildingSlot));

    /// <summary>
    /// Cached after the first successful lookup; the lookup is retried on each access while it is
    /// null.
    /// </summary>
    MOField m_field;
    /// <summary>
    /// Limits the placement error to one log per slot.
    /// </summary>
    bool m_fieldErrorDisplayed;

    public MOField Field
    {
        get
        {
            if (m_field == null)
            {
                if (this.transform.parent != null)
                {
                    m_field = this.transform.parent.gameObject.GetComponent<MOField>();
                }

                if (m_field == null && !m_fieldErrorDisplayed)
                {
                    LOG.Error("MOFieldBuildingSlot object should be placed under MOField object: " + gameObject.name);
                    m_fieldErrorDisplayed = true;
                }
            }
            return m_field;
        }
    }

    public override BuildingSlot GetSlotInfo()
    {
        // Valid indexes run from 1 to the slot count; with 3 slots, index 3 resolves and index 4
        // or 0 returns null.
        if (index > 0 && index <= Field.FieldMapData.GetAllBuildingSlots().Length)
        {
            return Field.FieldMapData.GetBuildingSlot(index);
        }
        return null;
    }
}
