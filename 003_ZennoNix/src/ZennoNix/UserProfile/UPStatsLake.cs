/*
 * Fishing-place statistics tied to a catalog lake, which is looked up by raw id on every access.
 */
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;

namespace ZennoNix.UserProfile
{
	public class UPStatsLake : UPStatsFishingPlace
    {
        public UPStatsLake(JMStatsFishingPlace fishingPlaceRaw) : base (fishingPlaceRaw) { }

        /// <summary>
        /// Only the id needs setting here; the base constructor already made the raw record.
        /// </summary>
        public UPStatsLake(Lake lake)
        {
            FishingPlaceRaw.id = lake.XmlModel.id;
        }

        public Lake Lake { get { return CatalogManager.Shared.PlayerSiteManager.GetLake(FishingPlaceRaw.id); } }
    }
}
