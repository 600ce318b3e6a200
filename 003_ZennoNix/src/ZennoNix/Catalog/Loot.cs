/*
 * Wraps an XML loot record as a countable item whose PackSize is always 1.
 */
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
	public class Loot : ICountableInventoryItem
	{
		public Loot(XMLModel.Loot xmlModel)
		{
			XmlModel = xmlModel;
			// A null Path passes; a path holding a backslash fails the check.
			Debug.Assert(XmlModel.Image.Path == null || !XmlModel.Image.Path.Contains("\\"), "Invalid image url");
		}

		public XMLModel.Loot XmlModel { get; private set; }

		public override string ToString()
		{
			return XmlModel.id + "/" + XmlModel.Title;
		}

		public int PackSize { get { return 1; }}
	}
}
