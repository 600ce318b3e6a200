/*
 * Base for map wrappers that pair a raw map with building and plant collections keyed by slot
 * index. A subclass either uses the loading constructor, which wraps every stored item, or uses
 * the parameterless one and then calls InitBaseMap. Until InitBaseMap runs, Buildings and Plants
 * are null.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{

    public abstract class UPBaseMap
    {
        private JMBaseMap m_fieldRaw;

        public UPBaseMap(JMBaseMap fieldRaw, BaseMap baseMap)
		{
			m_fieldRaw = fieldRaw;
            // Each raw building becomes a UPBuilding resolved against baseMap, and the collection
            // also gets the raw list and a selector from each wrapper back to its raw item.
            Buildings = new UPIrreplaceableIndentifiedCollection<UPBuilding, JMBuilding, int>(new List<UPBuilding>(m_fieldRaw.buildings.ConvertAll(x => new UPBuilding(x, baseMap))), m_fieldRaw.buildings, x=>x.BuildingRaw, x=>x.Slot.XmlModel.Index);
            Plants = new UPIrreplaceableIndentifiedCollection<UPPlant, JMPlant, int>(new List<UPPlant>(m_fieldRaw.plants.ConvertAll(x => new UPPlant(x, baseMap))), m_fieldRaw.plants, x => x.PlantRaw, x=>x.Slot.XmlModel.Index);
        }

        public UPBaseMap()
        {
        }

        public void InitBaseMap(JMBaseMap fieldRaw)
        {
            m_fieldRaw = fieldRaw;
            // The wrapper lists start empty here, and there is no catalog map to resolve stored
            // items against.
            Buildings = new UPIrreplaceableIndentifiedCollection<UPBuilding, JMBuilding, int>(new List<UPBuilding>(), m_fieldRaw.buildings, x => x.BuildingRaw, x => x.Slot.XmlModel.Index);
            Plants = new UPIrreplaceableIndentifiedCollection<UPPlant, JMPlant, int>(new List<UPPlant>(), m_fieldRaw.plants, x => x.PlantRaw, x => x.Slot.XmlModel.Index);
        }

        public UPIrreplaceableIndentifiedCollection<UPBuilding, JMBuilding, int> Buildings { get; private set; }
        public UPIrreplaceableIndentifiedCollection<UPPlant, JMPlant, int> Plants { get; private set; }

        public abstract BaseMap GetBaseMap();
    }
}
