/*
 * A building slot placed under an MOLake: it finds the lake on its parent lazily, takes its
 * catalog slot from the lake reference by 1-based index, and asks the profile whether the lake is
 * owned.
 */
using log4net;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Management;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;

public class MOLakeBuildingSlot : MOBuildingSlot
{
    private static ILog LOG = LogManager.GetLogger(typeof(MOLakeBuildingSlot));

    /// <summary>
    /// Cached after the first successful parent lookup and retried while null; the flag keeps the
    /// error to one log.
    /// </summary>
    MOLake m_lake;
    bool m_lakeErrorDisplayed;

    public MOLake Lake
    {
        get
        {
            if (m_lake == null)
            {
                if (this.transform.parent != null)
                {
                    m_lake = this.transform.parent.gameObject.GetComponent<MOLake>();
                }

                if (m_lake == null && !m_lakeErrorDisplayed)
                {
                    LOG.Error("MOLakeBuildingSlot object should be placed under MOLake object: " + gameObject.name);
                    m_lakeErrorDisplayed = true;
                }
            }
            return m_lake;
        }
    }

    public override BuildingSlot GetSlotInfo()
    {
        // Checks for the lake and its reference before the index range; index 0 or beyond the
        // count returns null.
        if (Lake != null && Lake.lakeReference != null && index > 0 && index <= Lake.lakeReference.GetObject().GetAllBuildingSlots().Length)
        {
            return Lake.lakeReference.GetObject().GetBuildingSlot(index);
        }
        return null;
    }

    protected override bool GetIsOwnedInternal()
    {
        // Uses LakeInfo, which MOLake sets in its Start.
        return GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.IsLakeOwned(Lake.LakeInfo);
    }
}
