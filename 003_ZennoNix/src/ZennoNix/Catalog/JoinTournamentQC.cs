/*
 * Builds a condition that pairs a tournament, found by id through the shared tournaments manager,
 * with a count. It also keeps the model's advanced flag.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class JoinTournamentQC : BaseQCWithCustomObjectAndNumber<ZennoNix.Catalog.XMLModel.JoinTournamentQC, Tournament>
	{
		public bool IsAdvanced { get; private set;}
		
		public JoinTournamentQC(ZennoNix.Catalog.XMLModel.JoinTournamentQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.TournamentLink == null, qc => CatalogManager.Shared.TournamentsManager.GetTournament( qc.TournamentLink.id ), qc => qc.Count )
		{

			// IsAdvanced is copied after the base constructor has run the selectors.
			IsAdvanced = xmlModel.IsAdvanced;
		}
		
		
		public override string ToString ()
		{
			// The flag is added after a slash to the base text, for example "…/True".
			return base.ToString() + "/" + IsAdvanced;
		}
	}
}
