/*
 * Builds an id-keyed map of special offers at construction. Through SetCrossReferences it asks
 * each offer to resolve its pack links, which is called once the managers those links point into
 * exist. Lookups go by id or return every offer as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class SpecialOfferManager
    {
        private readonly XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, SpecialOffer> m_offersMap;

        public SpecialOfferManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;

            // ToDictionary throws ArgumentException on a duplicate offer id.
            m_offersMap = new List<SpecialOffer>(Array.ConvertAll(m_catalog.SpecialOffersCatalog.SpecialOffer, item => new SpecialOffer(item))).ToDictionary(item => item.XmlModel.id);
        }


        public void SetCrossReferences()
        {
            // Iterates a snapshot array, so no offer is skipped or visited twice.
            foreach (var o in GetAllSpecialOffers())
            {
                o.SetCrossReferences();
            }
        }

        public SpecialOffer GetSpecialOffer(string id)
        {
            Debug.Assert(m_offersMap.ContainsKey(id), "Collection of [SpecialOffer] must contain requested object with ID: '" + id + "'");
            // Throws KeyNotFoundException for an unknown id, whatever the assert does.
            return m_offersMap[id];
        }

        public SpecialOffer[] GetAllSpecialOffers()
        {
            return m_offersMap.Values.ToArray();
        }
    }
}
