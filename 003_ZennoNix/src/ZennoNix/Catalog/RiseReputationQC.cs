/*
 * Hands the base class selectors for optional money, description, id and the reputation value,
 * which it uses as the number.
 */
namespace ZennoNix.Catalog {

public class RiseReputationQC : BaseQCWithNumber<Catalog.XMLModel.RiseReputationQC> {

  public RiseReputationQC (Catalog.XMLModel.RiseReputationQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
    qc => qc.Reputation) {

  }
}

}
