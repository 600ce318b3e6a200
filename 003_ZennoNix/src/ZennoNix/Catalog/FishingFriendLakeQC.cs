/*
 * Builds a friend-lake quest condition from its XML model. It gives the numbered base class
 * selectors for money price, description, id and count, and also keeps the linked friend's id.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class FishingFriendLakeQC : BaseQCWithNumber<ZennoNix.Catalog.XMLModel.FishingFriendLakeQC>
	{
		public string FriendID { get; private set; }
		
		public FishingFriendLakeQC(ZennoNix.Catalog.XMLModel.FishingFriendLakeQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
		{
			
			// FriendID stays null when the model has no friend link.
			if(xmlModel.FriendLink != null) {
				FriendID = xmlModel.FriendLink.id;
			}
		}
		
		
		public override string ToString ()
		{
			// The output lists only the type name and FriendID, not the count or price.
			return this.GetType().Name + ": " + "\n\tFriendID: " + FriendID;
		}
	}
}
