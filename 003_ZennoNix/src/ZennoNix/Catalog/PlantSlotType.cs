/*
 * Wraps one XML plant slot type and prints as its id, which is how Plant lists its slot types.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class PlantSlotType
    {
        public PlantSlotType(XMLModel.PlantSlotType xmlModel)
        {
            XmlModel = xmlModel;
        }

        public XMLModel.PlantSlotType XmlModel { get; private set; }

        public override string ToString()
        {
            return XmlModel.id;
        }
    }
}
