/*
 * Indexes every fishing location feature by id and runs each feature's support lookup during the
 * catalog's cross-reference pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoNix.Catalog
{
    public class FishingLocationFeaturesManager
    {
        readonly XMLModel.Catalog m_catalog;
        readonly Dictionary<string, FishingLocationFeature> m_featuresMap;

        public FishingLocationFeaturesManager(XMLModel.Catalog catalog) {
            m_catalog = catalog;
            // Duplicate feature ids make ToDictionary throw ArgumentException.
            m_featuresMap = new List<FishingLocationFeature>(Array.ConvertAll(m_catalog.FishingLocationFeaturesCatalog.FishingLocationFeature, item =>
            {
                return new FishingLocationFeature(item);
            })).ToDictionary(item =>
                             item.XmlModel.id);
        }

        /// <summary>
        /// FishingLocation.SetCrossReferences only stores references to these features, so it does
        /// not depend on this pass running first.
        /// </summary>
        public void SetCrossReferences()
        {
            Array.ForEach(GetFishingLocationFeatures(), (feature) => { feature.SetCrossReferences(); });
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown id.
        /// </summary>
        public FishingLocationFeature GetFishingLocationFeature(string id) {
            IxleNor.Debug.Assert(m_featuresMap.ContainsKey(id), "Collection of [FishingLocationFeature] must contain requested object with ID: '" + id + "'");
            return m_featuresMap[id];
        }

        /// <summary>
        /// Builds a new array each call, in dictionary order.
        /// </summary>
        public FishingLocationFeature[] GetFishingLocationFeatures()
        {
            return (m_featuresMap.Values.ToArray());
        }


    }
}
