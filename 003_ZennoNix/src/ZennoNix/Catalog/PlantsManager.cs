/*
 * Builds an id-keyed table of every plant in the catalog, then SetCrossReferences has each plant
 * resolve its slot types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class PlantsManager
    {
        public PlantsManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            m_plantsMap = (from item in new List<Plant>(Array.ConvertAll(m_catalog.PlantsCatalog.Plant, item => new Plant(item))) select item).ToDictionary(item => item.XmlModel.id);
        }

        public void SetCrossReferences()
        {
            // Needs CatalogManager.Shared.PlantSlotTypesManager ready, since every plant looks its
            // slot types up there.
            foreach (Plant plant in GetAllPlants())
            {
                plant.SetCrossReferences();
            }
        }

        public Plant GetPlant(string id)
        {
            Debug.Assert(m_plantsMap.ContainsKey(id), "Collection of [Plant] must contain requested object with ID: '" + id + "'");
            // Past the assertion, a missing id makes the indexer throw KeyNotFoundException.
            return m_plantsMap[id];
        }

        public Plant[] GetAllPlants()
        {
            return m_plantsMap.Values.ToArray();
        }

        private readonly Dictionary<string, Plant> m_plantsMap;
        private readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
    }
}
