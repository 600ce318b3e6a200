/*
 * Builds a condition tied to one fish species, which is looked up by the linked id through the
 * shared fish species manager.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HasFishInInventoryQC : BaseQCWithCustomObject<ZennoNix.Catalog.XMLModel.HasFishInInventoryQC, FishSpecies>
	{
		/// <summary>
		/// GetFishSpecies reads FishSpeciesLink.id, so it needs the link; the preceding predicate
		/// flags a missing link.
		/// </summary>
		public HasFishInInventoryQC (ZennoNix.Catalog.XMLModel.HasFishInInventoryQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.FishSpeciesLink == null, qc => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies( qc.FishSpeciesLink.id ) )
		{

		}
	}
}
