/*
 * Builds an id-keyed map of sponsors from the catalog at construction, and gives lookups by id or
 * as a full array. SetCrossReferences passes the call on to each sponsor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class SponsorsManager
    {
        private readonly XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, Sponsor> m_sponsorsMap;

        public SponsorsManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;

            // ToDictionary throws ArgumentException if two sponsors share an id.
            m_sponsorsMap = new List<Sponsor>(Array.ConvertAll(m_catalog.SponsorsCatalog.Sponsor, sponsor => new Sponsor(sponsor))).ToDictionary(sponsor => sponsor.XmlModel.id);
        }


        public void SetCrossReferences()
        {
            // Loops over a snapshot array returned by GetAllSponsor.
            foreach (var s in GetAllSponsor())
            {
                s.SetCrossReferences();
            }
        }

        public Sponsor GetSponsor(string id)
        {
            Debug.Assert(m_sponsorsMap.ContainsKey(id), "Collection of [Sponsor] must contain requested object with ID: '" + id + "'");
            // Throws KeyNotFoundException for an unknown id, whatever the assert does.
            return m_sponsorsMap[id];
        }

        public Sponsor[] GetAllSponsor()
        {
            return m_sponsorsMap.Values.ToArray();
        }
    }
}
