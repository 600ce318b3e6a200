/*
 * Fishing-place statistics tied to a catalog fishing location, which is looked up by raw id on
 * every access.
 */
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;

namespace ZennoNix.UserProfile
{
	public class UPStatsFishingLocation : UPStatsFishingPlace
    {
        public UPStatsFishingLocation(JMStatsFishingPlace fishingPlaceRaw) : base (fishingPlaceRaw) { }

        /// <summary>
        /// The base parameterless constructor has already made a fresh raw record, so only the id
        /// is set here.
        /// </summary>
        public UPStatsFishingLocation(FishingLocation location)
        {
            FishingPlaceRaw.id = location.XmlModel.id;
        }

        public FishingLocation FishingLocation { get { return CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(FishingPlaceRaw.id); } }
    }
}
