/*
 * Wraps its XML model: the base class gets money, description and id selectors, a missing-link
 * test, a lookup of the client type by link id, and Count as the number.
 */
namespace ZennoNix.Catalog {

public class ServeClientsQC : BaseQCWithCustomObjectAndNumber<Catalog.XMLModel.ServeClientsQC, ClientType> {

  public ServeClientsQC (Catalog.XMLModel.ServeClientsQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.ClientTypeLink == null,
        qc => CatalogManager.Shared.ClientTypeManager.GetClientType (qc.ClientTypeLink.id),
    qc => qc.Count) {

  }
}

}
