/*
 * Pairs a count with an inventory item looked up by link id through
 * CatalogManager.Shared.InventoryManager at construction.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class ItemsPack
	{
		public ItemsPack(XMLModel.ItemsPack xmlModel)
		{
			XmlModel = xmlModel;
			Count = XmlModel.Count;
			Item = CatalogManager.Shared.InventoryManager.GetItem(XmlModel.ItemLink.id);
		}

		public XMLModel.ItemsPack XmlModel { get; private set; }

		public int Count { get; private set; }

		public BaseInventoryItem Item { get; private set; }

		public override string ToString()
		{
			// Prints as title/count, for example a count of 5 ends in "/5".
			return Item.Title + "/" + Count;
		}
	}
}
