/*
 * Immutable record pairing a catalog reward with the store's price text and product id. The id is
 * kept as object and cast back by the store implementations.
 */
using ZennoNix.Catalog;

namespace ZennoNix.StoreKit
{
	public class PurchaseDescription
	{
		public PurchaseDescription(Reward product, string price, object productId)
		{
			Product = product;
			Price = price;
			ProductId = productId;
		}
		
		public Reward 	Product { get; private set; }
		public string 	Price { get; private set; }
		public object 	ProductId { get; private set; }
	}
}
