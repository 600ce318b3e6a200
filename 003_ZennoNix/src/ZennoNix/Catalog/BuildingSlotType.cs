/*
 * Wraps one XML slot-type record; its id serves both as the string form and as the key
 * BuildingSlotTypesManager indexes it by.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class BuildingSlotType
    {
        public BuildingSlotType(ZennoNix.Catalog.XMLModel.BuildingSlotType xmlModel)
        {
            XmlModel        = xmlModel;
        }

        public ZennoNix.Catalog.XMLModel.BuildingSlotType XmlModel { get; private set; }

        public override string ToString()
        {
            return XmlModel.id;
        }
    }
}
