/*
 * Builds a condition tied to one sponsor, which is looked up by the linked id through the shared
 * catalog's sponsors manager.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HasSponsorQC : BaseQCWithCustomObject<ZennoNix.Catalog.XMLModel.HasSponsorQC, Sponsor>
	{
		/// <summary>
		/// GetSponsor is given SponsorLink.id, so a missing link is reported by the preceding
		/// predicate.
		/// </summary>
		public HasSponsorQC(ZennoNix.Catalog.XMLModel.HasSponsorQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.SponsorLink == null, qc => CatalogManager.Shared.SponsorsManager.GetSponsor( qc.SponsorLink.id ))
		{

		}
	}
}
