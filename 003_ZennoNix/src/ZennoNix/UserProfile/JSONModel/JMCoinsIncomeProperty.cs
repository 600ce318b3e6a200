/*
 * Holds the single value read from a building's coins_income JSON object.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMCoinsIncomeProperty
	{
		#region Fields
		
		public string last;
		
		#endregion
	}
}
