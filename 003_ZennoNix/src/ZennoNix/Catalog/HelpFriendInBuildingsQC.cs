/*
 * Builds a numbered condition for helping a friend in buildings. The count and price go to the
 * base class, and the linked friend's id is kept.
 */
using System;
using System.Linq;

using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HelpFriendInBuildingsQC : BaseQCWithNumber<ZennoNix.Catalog.XMLModel.HelpFriendInBuildingsQC>
	{
		public string FriendID { get; private set; }
		
		public HelpFriendInBuildingsQC(ZennoNix.Catalog.XMLModel.HelpFriendInBuildingsQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
		{

			// FriendID stays null when the model has no friend link.
			if(xmlModel.FriendLink != null) {
				FriendID = xmlModel.FriendLink.id;
			}
		}
		
		public override string ToString ()
		{
			// Only FriendID is printed; the count and price are left out.
			return this.GetType().Name + ": " + "\n\tFriendID: " + FriendID;
		}
	}
}
