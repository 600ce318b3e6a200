/*
 * Loads in two phases: the constructor stores the XML plant, and SetCrossReferences resolves its
 * slot type links through CatalogManager.Shared.PlantSlotTypesManager.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Plant
    {
        public Plant(XMLModel.Plant xmlModel)
        {
            XmlModel = xmlModel;
        }

        public XMLModel.Plant XmlModel { get; private set; }

        public PlantSlotType[] PlantSlotTypes { get; private set; }

        public void SetCrossReferences()
        {
            // Each link id must exist in PlantSlotTypesManager, or its lookup fails.
            PlantSlotTypes = Array.ConvertAll(XmlModel.SlotTypes.SlotTypeLink, item => CatalogManager.Shared.PlantSlotTypesManager.GetSlotType(item.id));
        }

        public override string ToString()
        {
            string serealizedModel = XmlModel.id;

            serealizedModel += "\n\tSlotTypes: ";
            // PlantSlotTypes is null until SetCrossReferences runs, and Aggregate then throws
            // ArgumentNullException.
            serealizedModel = PlantSlotTypes.Aggregate(serealizedModel, (current, slotType) => current + ("\n\t\t" + slotType));

            return serealizedModel;
        }
    }
}
