/*
 * Turns the XML building and plant slot lists into two lookup tables keyed by each slot's Index,
 * after checking in array order that indexes run 1, 2, 3 without gaps. Building slots are
 * converted first, so each PlantSlot receives this map while the building table is filled but the
 * plant table is still unset.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    [Serializable]
    public class BaseMap
    {
        public BaseMap(BuildingSlots buildingSlotsXmlModel, PlantSlots plantSlotsXmlModel)
        {
			// Holds the last index seen: with indexes 1, 2, 4 the check passes twice, then fails
			// at 4 because 2 + 1 is 3.
			int i = 0;
			foreach (XMLModel.BuildingSlot slot in buildingSlotsXmlModel.BuildingSlot)
			{
				Debug.Assert(i + 1 == slot.Index, "Building/Plant indexes must starts from 1 and be in a raw.");
				i = slot.Index;
			}

			i = 0;
			foreach (XMLModel.PlantSlot slot in plantSlotsXmlModel.PlantSlot)
			{
				Debug.Assert(i + 1 == slot.Index, "Building/Plant indexes must starts from 1 and be in a raw.");
				i = slot.Index;
			}

			// ToDictionary throws ArgumentException if two slots share an Index.
			BuildingSlots = (from item in Array.ConvertAll(buildingSlotsXmlModel.BuildingSlot, item => new BuildingSlot(item)) select item).ToDictionary(item => item.XmlModel.Index);
			PlantSlots = (from item in Array.ConvertAll(plantSlotsXmlModel.PlantSlot, item => new PlantSlot(item, this)) select item).ToDictionary(item => item.XmlModel.Index);
        }

        private System.Collections.Generic.Dictionary<int, BuildingSlot> BuildingSlots { get; set; }
        private System.Collections.Generic.Dictionary<int, PlantSlot> PlantSlots { get; set; }

        public BuildingSlot GetBuildingSlot(int id)
        {
            // The indexer throws KeyNotFoundException for an index that is not in the map.
            return BuildingSlots[id];
        }

        public BuildingSlot[] GetAllBuildingSlots()
        {
            return BuildingSlots.Values.ToArray();
        }
        public PlantSlot GetPlantSlot(int id)
        {
            return PlantSlots[id];
        }

        public PlantSlot[] GetAllPlantSlots()
        {
           return PlantSlots.Values.ToArray();
        }

		public override string ToString()
		{
		    string serealizedModel = "BuildingSlots: ";
		    serealizedModel = GetAllBuildingSlots().Aggregate(serealizedModel, (current, item) => current + ("\n\t" + item));
			serealizedModel += "\nPlantSlotss: ";
			serealizedModel = GetAllPlantSlots().Aggregate(serealizedModel, (current, item) => current + ("\n\t" + item));
			return serealizedModel;
		}
    }
}
