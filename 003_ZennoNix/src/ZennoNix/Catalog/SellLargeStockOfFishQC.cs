/*
 * Gives the base class selectors for optional reward money, description, id and the number, which
 * is read from Count.
 */
namespace ZennoNix.Catalog {

public class SellLargeStockOfFishQC : BaseQCWithNumber<Catalog.XMLModel.SellLargeStockOfFishQC> {

  public SellLargeStockOfFishQC (Catalog.XMLModel.SellLargeStockOfFishQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
    qc => qc.Count) {

  }
}

}
