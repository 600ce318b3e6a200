/*
 * Builds a condition tied to one building, found by the linked id through the shared catalog's
 * building manager.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class NoBuildingQC : BaseQCWithCustomObject<ZennoNix.Catalog.XMLModel.NoBuildingQC, Building>
	{
		/// <summary>
		/// GetBuilding reads BuildingLink.id, so the predicate before it reports when the link is
		/// missing.
		/// </summary>
		public NoBuildingQC(ZennoNix.Catalog.XMLModel.NoBuildingQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.BuildingLink == null, qc => CatalogManager.Shared.BuildingManager.GetBuilding( qc.BuildingLink.id ) )
		{

		}
	}
}
