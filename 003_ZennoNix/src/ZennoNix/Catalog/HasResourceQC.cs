/*
 * Builds a resource condition with no parameters and copies four resource amounts from the XML
 * model, which ToString then prints one per line.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class HasResourceQC : BaseQCWithoutParams<ZennoNix.Catalog.XMLModel.HasResourceQC>
	{
		public int Coins { get; private set;}
		public int Money { get; private set;}
		public int Reputation { get; private set;}
		public int Attraction { get; private set;}
		
		public HasResourceQC(ZennoNix.Catalog.XMLModel.HasResourceQC xmlModel) : base( xmlModel, qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id)
		{
			// These amounts are plain ints copied from the model, so an amount the model leaves
			// out reads as whatever the model holds, such as 0.
			Coins = xmlModel.Coins;
			Money = xmlModel.Money;
			Reputation = xmlModel.Reputation;
			Attraction = xmlModel.Attraction;
		}
		
		
		public override string ToString ()
		{
			// Each amount goes on its own tab-indented line after the type name.
			return this.GetType().Name + 
				": " + 
				"\n\tCoins: " + Coins + 
				"\n\tMoney: " + Money + 
				"\n\tReputation: " + Reputation + 
				"\n\tAttraction: " + Attraction;
		}
	}
}
