/*
 * Builds an id-keyed map of Building objects from the catalog's XML in the constructor and links
 * them in a separate SetCrossReferences pass. Single lookups assert that the id exists;
 * GetAllBuildings returns a fresh array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class BuildingsManager
    {
        private readonly Dictionary<String, Building> m_buildingsMap; 
        private readonly ZennoNix.Catalog.XMLModel.Catalog     m_catalog;

        public BuildingsManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
        {
            m_catalog            = catalog;
            // ToDictionary throws on a repeated id, so building ids in the catalog must be unique.
            m_buildingsMap       = new List<Building>(Array.ConvertAll(m_catalog.BuildingsCatalog.Building, delegate(ZennoNix.Catalog.XMLModel.Building item)
                {
                    return new Building(item);
                })).ToDictionary(item => item.XmlModel.id);
        }

        /// <summary>
        /// Walks a snapshot array from GetAllBuildings and calls each building's own
        /// SetCrossReferences.
        /// </summary>
        public void SetCrossReferences()
        {
            foreach (Building building in GetAllBuildings())
            {
                building.SetCrossReferences();
            }

        }

        // INTERFACE
        public Building GetBuilding(String buildingID)
        {
            // If the assert lets execution continue, the indexer throws KeyNotFoundException for a
            // missing id.
            IxleNor.Debug.Assert(m_buildingsMap.ContainsKey(buildingID), "Collection of [Building] must contain requested object with ID: '" + buildingID + "'");

            return m_buildingsMap[buildingID];
        }

        public Building[] GetAllBuildings()
        {
            return m_buildingsMap.Values.ToArray();
        }
    }
}
