/*
 * Wraps one XML building slot and resolves its slot type through
 * CatalogManager.Shared.BuildingSlotTypesManager when constructed, so that manager must be ready
 * before any map is built.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class BuildingSlot
	{
		public BuildingSlot(XMLModel.BuildingSlot xmlModel)
		{
			XmlModel = xmlModel;
			SlotType = CatalogManager.Shared.BuildingSlotTypesManager.GetSlotType(XmlModel.SlotTypeLink.id);
		}

		public XMLModel.BuildingSlot XmlModel { get; private set; }

		public BuildingSlotType SlotType { get; private set; }

		public override string ToString()
		{
			return XmlModel.Index + "/" + SlotType;
		}

	}
}
