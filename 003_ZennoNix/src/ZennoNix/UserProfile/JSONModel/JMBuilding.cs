/*
 * Holds one building's type and slot, plus optional coin-income and bait-generation sub-objects.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMBuilding
	{
		#region Fields
		
		public string type;
		
		public int slot;

		public JMCoinsIncomeProperty coins_income;
		public JMBaitGenerationProperty bait_generation;

		#endregion
	}
}
