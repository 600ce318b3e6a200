/*
 * Builds a FishingLocation for each location entry in the XML catalog, keyed by XML id.
 * Construction only wraps the raw entries. A separate SetCrossReferences call then asks every
 * location to resolve its own references.
 */
namespace ZennoNix.Catalog {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class FishingLocationsManager {
        private readonly XMLModel.Catalog m_catalog;

        private readonly Dictionary<string, FishingLocation> m_fishingLocationsMap;

        public FishingLocationsManager(XMLModel.Catalog catalog) {
            this.m_catalog = catalog;
            
            // A duplicate id makes ToDictionary throw, so each location id in the catalog must be
            // unique.
            this.m_fishingLocationsMap = new List<FishingLocation>(Array.ConvertAll(catalog.FishingLocationsCatalog.FishingLocation, (XMLModel.FishingLocation location) => {
                return new FishingLocation(location);
            })).ToDictionary(location => location.XmlModel.id);
        }

        public void SetCrossReferences() {
            foreach(var location in this.GetAllFishingLocations()) {
                location.SetCrossReferences();
            }
        }

        public FishingLocation GetFishingLocation(string fishingLocationID) {
            IxleNor.Debug.Assert(this.m_fishingLocationsMap.ContainsKey(fishingLocationID),
                                    "Collection of [FishingLocation] must contain requested object with ID: '" + fishingLocationID + "'");

            return this.m_fishingLocationsMap[fishingLocationID];
        }
        
        /// <summary>
        /// Each call copies the map's values into a new array, so SetCrossReferences loops over a
        /// snapshot rather than the dictionary itself.
        /// </summary>
        public FishingLocation[] GetAllFishingLocations() {
            return this.m_fishingLocationsMap.Values.ToArray();
        }
    }

}
