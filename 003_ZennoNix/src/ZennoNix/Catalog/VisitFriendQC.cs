/*
 * Passes money, description and id selectors and Count as the number to the base class, then keeps
 * the friend link's id as a plain string.
 */
namespace ZennoNix.Catalog {

public class VisitFriendQC : BaseQCWithNumber<Catalog.XMLModel.VisitFriendQC> {

  public string FriendID { get; private set; }

  public VisitFriendQC (Catalog.XMLModel.VisitFriendQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
    qc => qc.Count) {

    // Without a link, FriendID stays null, so ToString prints an empty id.
    if (xmlModel.FriendLink != null) {
      FriendID = xmlModel.FriendLink.id;
    }

  }

  public override string ToString () {
    return GetType ().Name + ": \n\tFriendID: " + FriendID;
  }
}

}
