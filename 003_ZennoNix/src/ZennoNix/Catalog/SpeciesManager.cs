/*
 * Indexes every fish species in the catalog by id. It serves the species lookups that collections
 * and location weights make, and it runs each species' unlock-condition setup.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class SpeciesManager
    {
        readonly XMLModel.Catalog m_catalog;
        readonly Dictionary<string, FishSpecies> m_fishMap;

        /// <summary>
        /// Duplicate species ids make ToDictionary throw ArgumentException.
        /// </summary>
        public SpeciesManager(XMLModel.Catalog catalog) {
            m_catalog = catalog;
            m_fishMap = new List<FishSpecies>(Array.ConvertAll(m_catalog.FishSpeciesCatalog.FishSpecies, fishSpecies =>
            {
                return new FishSpecies(fishSpecies);
            })).ToDictionary(fish =>
                             fish.XmlModel.id);
        }

        /// <summary>
        /// Each species builds its unlock conditions here. This happens only after every manager in
        /// CatalogManager is constructed.
        /// </summary>
        public void SetCrossReferences() {
            foreach (FishSpecies fishSpecies in GetAllFishSpecies()) {
                fishSpecies.SetCrossReferences();
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown id.
        /// </summary>
        public FishSpecies GetFishSpecies(string fishSpeciesID) {
            IxleNor.Debug.Assert(m_fishMap.ContainsKey(fishSpeciesID), "Collection of [FishSpecies] must contain requested object with ID: '" + fishSpeciesID + "'");
            return m_fishMap[fishSpeciesID];
        }

        /// <summary>
        /// Returns a new array on each call, in dictionary enumeration order.
        /// </summary>
        public FishSpecies[] GetAllFishSpecies()
        {
            return (m_fishMap.Values.ToArray());
        }
    }
}
