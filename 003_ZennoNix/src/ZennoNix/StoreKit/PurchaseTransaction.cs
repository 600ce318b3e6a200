/*
 * Immutable pair of a product id and a store-specific transaction object. ToString calls ToString
 * on both, so both must be non-null to be printed.
 */
namespace ZennoNix.StoreKit
{
	public class PurchaseTransaction
	{
		public PurchaseTransaction(object productId, object transactionId)
		{
			ProductId = productId;
			TransactionId = transactionId;
		}
		
		public object ProductId { get; private set; }
		public object TransactionId { get; private set; }
		
		public override string ToString ()
		{
			return "ProductId: " + ProductId.ToString() + ", TransactionId: " + TransactionId.ToString();
		}
	}
}
