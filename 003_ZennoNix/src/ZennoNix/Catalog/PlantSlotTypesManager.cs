/*
 * Builds an id-keyed table of every plant slot type in the catalog. Plants resolve their slot type
 * links through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class PlantSlotTypesManager
    {
        public PlantSlotTypesManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            // ToDictionary throws ArgumentException on duplicate ids.
            m_slotTypesMap = (from item in new List<PlantSlotType>(Array.ConvertAll(m_catalog.PlantSlotTypesCatalog.PlantSlotType, item => new PlantSlotType(item))) select item).ToDictionary(item => item.XmlModel.id);
        }

        public PlantSlotType GetSlotType(string id)
        {
            Debug.Assert(m_slotTypesMap.ContainsKey(id), "Collection of [PlantSlotType] must contain requested object with ID: '" + id + "'");
            // After the assertion, an unknown id makes the indexer throw KeyNotFoundException.
            return m_slotTypesMap[id];
        }

        public PlantSlotType[] GetAllSlotTypes()
        {
            return m_slotTypesMap.Values.ToArray();
        }

        private readonly Dictionary<string, PlantSlotType> m_slotTypesMap;
        private readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
    }
}
