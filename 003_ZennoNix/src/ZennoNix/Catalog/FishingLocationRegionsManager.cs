/*
 * Wraps each fishing location region entry of the XML catalog in a FishingLocationRegion at
 * construction and indexes them by XML id. Callers can then fetch one region by id or take a fresh
 * array of all regions.
 */
namespace ZennoNix.Catalog {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class FishingLocationRegionsManager {
        private readonly XMLModel.Catalog m_catalog;

        private readonly Dictionary<string, FishingLocationRegion> m_regionsMap;

        public FishingLocationRegionsManager(XMLModel.Catalog catalog) {
            this.m_catalog = catalog;
            
            // ToDictionary throws if two entries share an id, so region ids in the catalog must be
            // unique.
            this.m_regionsMap = new List<FishingLocationRegion>(Array.ConvertAll(catalog.FishingLocationRegionsCatalog.FishingLocationRegion, (XMLModel.FishingLocationRegion1 item) => {
                return new FishingLocationRegion(item);
            })).ToDictionary(item => item.XmlModel.id);
        }
        
        public FishingLocationRegion GetFishingLocationRegion(string id) {
            IxleNor.Debug.Assert(this.m_regionsMap.ContainsKey(id), "Collection of [FishingLocationRegion] must contain requested object with ID: '" + id + "'");
            
            return this.m_regionsMap[id];
        }

        public FishingLocationRegion[] GetFishingLocationRegions() {
            return this.m_regionsMap.Values.ToArray();
        }
    }
}
