/*
 * Builds an id-keyed table of every loot record in the catalog and serves lookups by id or as a
 * full array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class LootsManager
    {
        public LootsManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            // ToDictionary throws ArgumentException if two loot records share an id.
            m_lootsMap = (from item in new List<Loot>(Array.ConvertAll(m_catalog.LootsCatalog.Loot, item => new Loot(item)))
                         select item).ToDictionary(item => item.XmlModel.id);
        }

        /// <summary>
        /// Has an empty body, so calling it at any point has no effect.
        /// </summary>
        public void SetCrossReferences()
        {
        }

        /// <summary>
        /// A missing loot id asserts and then throws.
        /// </summary>
        public Loot GetLoot(string lootID)
        {
            Debug.Assert(m_lootsMap.ContainsKey(lootID), "Collection of [Loot] must contain requested object with ID: '" + lootID + "'");
            return m_lootsMap[lootID];
        }

        public Loot[] GetAllLoots()
        {
            // Returns a fresh array on every call.
            return m_lootsMap.Values.ToArray();
        }

        private readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, Loot> m_lootsMap;
    }
}
