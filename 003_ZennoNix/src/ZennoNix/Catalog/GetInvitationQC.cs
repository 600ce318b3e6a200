/*
 * Turns the XML condition into one tied to a tournament invitation, which is looked up by id
 * through the shared catalog's inventory manager.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class GetInvitationQC : BaseQCWithCustomObject<ZennoNix.Catalog.XMLModel.GetInvitationQC, TournamentInvitation>
	{
		/// <summary>
		/// The lookup reads the link's id, so it needs the link present; the predicate before it
		/// reports when the link is missing.
		/// </summary>
		public GetInvitationQC (ZennoNix.Catalog.XMLModel.GetInvitationQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.InventoryItemLink == null, qc => CatalogManager.Shared.InventoryManager.GetTournamentInvitation( qc.InventoryItemLink.id ))
		{

		}
	}
}
