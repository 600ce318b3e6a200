/*
 * Builds a field map by passing the XML model's building and plant slot lists to BaseMap, with a
 * labelled text form.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FieldMap : BaseMap
    {
		public FieldMap(XMLModel.FieldMap xmlModel) : base(xmlModel.BuildingSlots, xmlModel.PlantSlots)
		{
		}
		public override string ToString()
		{
			return "FieldMap:\n" + base.ToString();
		}
    }
}
