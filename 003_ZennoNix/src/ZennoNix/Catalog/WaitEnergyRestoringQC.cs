/*
 * Uses the shared SpecificQC model and passes the base class only the money, description and id
 * selectors.
 */
namespace ZennoNix.Catalog {

public class WaitEnergyRestoringQC : BaseQCWithoutParams<Catalog.XMLModel.SpecificQC> {

  public WaitEnergyRestoringQC (Catalog.XMLModel.SpecificQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
     qc => qc.id) {

  }
}

}
