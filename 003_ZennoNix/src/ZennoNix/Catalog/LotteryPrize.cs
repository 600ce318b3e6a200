/*
 * Builds its Reward only in SetCrossReferences, then checks the reward holds exactly one prize of
 * a supported kind.
 */
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
	public class LotteryPrize
	{
		public LotteryPrize(XMLModel.LotteryPrize xmlModel)
		{
			XmlModel = xmlModel;
		}

		public XMLModel.LotteryPrize XmlModel { get; private set; }

		public Reward Reward { get; private set; }

		public void SetCrossReferences()
		{
			Reward = new Reward(XmlModel.Reward);
			Debug.Assert(Reward.GetPrizesCount() == 1, "LotteryPrize has more than one prize, for DaysInRow: " + XmlModel.DaysInRow);
			// Passes when coins, money or reputation is positive, or exactly one inventory item is
			// present.
			Debug.Assert(Reward.XmlModel.Coins > 0 || Reward.XmlModel.Money > 0 || Reward.XmlModel.Reputation > 0 || Reward.InventoryItems.Length == 1, "LotteryPrize has unsupported prizes, for DaysInRow: " + XmlModel.DaysInRow);
		}

		public override string ToString()
		{
			return XmlModel.DaysInRow + 
				"\n\tReward: " + Reward;
		}
	}
}
