/*
 * Gives the base class money, description and id selectors, a missing-link test, a tournament
 * lookup by link id, and Count. The XML flag is copied after that.
 */
namespace ZennoNix.Catalog {

public class WinTournamentQC : BaseQCWithCustomObjectAndNumber<Catalog.XMLModel.WinTournamentQC, Tournament> {

  public bool IsAdvanced { get; private set; }

  public WinTournamentQC (Catalog.XMLModel.WinTournamentQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.TournamentLink == null,
        qc => CatalogManager.Shared.TournamentsManager.GetTournament (qc.TournamentLink.id),
    qc => qc.Count) {
    IsAdvanced = xmlModel.IsAdvanced;
  }

  public override string ToString () {
    // Adds the advanced flag to the base text, for example "/True" or "/False".
    return base.ToString () + "/" + IsAdvanced;
  }

}

}
