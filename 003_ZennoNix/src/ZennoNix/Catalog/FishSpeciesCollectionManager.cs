/*
 * Indexes every fish species collection by id and fans out the cross-reference pass to each one,
 * so collections can resolve their species links.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishSpeciesCollectionManager
    {
        readonly XMLModel.Catalog m_catalog;
        readonly Dictionary<string, FishSpeciesCollection> m_fishCollectionsMap;

        public FishSpeciesCollectionManager(XMLModel.Catalog catalog) {
            m_catalog = catalog;
            // Duplicate collection ids make ToDictionary throw ArgumentException.
            m_fishCollectionsMap = new List<FishSpeciesCollection>(Array.ConvertAll(m_catalog.FishSpeciesCollectionsCatalog.FishSpeciesCollection, collection =>
            {
                return new FishSpeciesCollection(collection);
            })).ToDictionary(collection =>
                             collection.XmlModel.id);
        }

        /// <summary>
        /// Runs after SpeciesManager exists in CatalogManager, because each collection resolves
        /// species ids through it.
        /// </summary>
        public void SetCrossReferences() {
            foreach (FishSpeciesCollection collection in GetAllFishSpeciesCollections()) {
                collection.SetCrossReferences();
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown id.
        /// </summary>
        public FishSpeciesCollection GetFishSpeciesCollection(string id) {
            IxleNor.Debug.Assert(m_fishCollectionsMap.ContainsKey(id), "Collection of [FishSpeciesCollection] must contain requested object with ID: '" + id + "'");
            return m_fishCollectionsMap[id];
        }

        /// <summary>
        /// Builds a new array on each call, in dictionary order.
        /// </summary>
        public FishSpeciesCollection[] GetAllFishSpeciesCollections()
        {
            return (m_fishCollectionsMap.Values.ToArray());
        }
    }
}
