/*
 * Builds a condition that pairs an inventory item with a count. The item is resolved by id through
 * the shared inventory manager.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HasInInventoryQC : BaseQCWithCustomObjectAndNumber<ZennoNix.Catalog.XMLModel.HasInInventoryQC, BaseInventoryItem>
	{
		/// <summary>
		/// The lookup dereferences InventoryItemLink, and the predicate before it reports when that
		/// link is absent.
		/// </summary>
		public HasInInventoryQC (ZennoNix.Catalog.XMLModel.HasInInventoryQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.InventoryItemLink == null, qc => CatalogManager.Shared.InventoryManager.GetItem( qc.InventoryItemLink.id ), qc => qc.Count )
		{

		}
	}
}
