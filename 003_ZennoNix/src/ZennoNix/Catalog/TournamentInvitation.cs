/*
 * Tournament invitation item that passes its shared fields to BaseInventoryItem and counts as a
 * countable item with PackSize always 1.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class TournamentInvitation : BaseInventoryItem, ICountableInventoryItem
	{
		public TournamentInvitation(TournamentInvitationItem xmlModel) :
			base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
		{
			XmlModel = xmlModel;
		}

		public int PackSize
		{
			get { return 1; }
		}

		public TournamentInvitationItem XmlModel { get; private set; }

		public override string ToString()
		{
			// Title and UnlockConditionVariants come from BaseInventoryItem.
			return XmlModel.id + "/" + Title + "\n\tConditionsVariants: " + UnlockConditionVariants;
		}
	}
}
