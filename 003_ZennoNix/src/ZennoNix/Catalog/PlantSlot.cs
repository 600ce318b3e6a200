/*
 * Plant slot that resolves two things at construction: its slot type, from the shared
 * plant-slot-types manager, and the building slots it blocks, looked up by index in the owning
 * map.
 */
namespace ZennoNix.Catalog
{
	using System;
	using System.Linq;
	using XmlModel = ZennoNix.Catalog.XMLModel.PlantSlot;
	
	public class PlantSlot
	{
		public PlantSlot (XmlModel xmlModel, BaseMap baseMap)
		{
			XmlModel = xmlModel;
			SlotType = CatalogManager.Shared.PlantSlotTypesManager.GetSlotType (XmlModel.SlotTypeLink.id);
			
			// A missing link list becomes an empty array, so BlocketBuildingSlots is never null
			// and ToString can always aggregate it; baseMap must already hold the referenced
			// building slots.
			if (XmlModel.BlocketBuildingSlots.BlocketBuildingSlotLink != null) {
				BlocketBuildingSlots = Array.ConvertAll (XmlModel.BlocketBuildingSlots.BlocketBuildingSlotLink,
					delegate (XMLModel.PlantSlotBlocketBuildingSlotsBlocketBuildingSlotLink item) {
						return baseMap.GetBuildingSlot (item.index);
					});                
			} else {
				BlocketBuildingSlots = new BuildingSlot[0];
			}
		}
		
		public XmlModel XmlModel { get; private set; }
		
		public PlantSlotType SlotType { get; private set; }
		
		public BuildingSlot[] BlocketBuildingSlots { get; private set; }
		
		public override string ToString ()
		{
			var result = XmlModel.Index + "/" + SlotType + "\n\t" + "BlocketBuildingSlots: ";
			return BlocketBuildingSlots.Aggregate (result, (current, item) => current + ("\n\t\t" + item));
		}
	}
}
