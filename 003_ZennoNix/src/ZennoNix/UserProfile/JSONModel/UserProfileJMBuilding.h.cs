/*
 * Adds JMBuilding's constructors. The JSON one reads type and slot directly, then reads
 * coins_income and bait_generation only when GetJToken returns a token for them. When it returns
 * nothing, those fields stay null.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMBuilding
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMBuilding(JObject obj)
		{
			type = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "type"));
			slot = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "slot"));

			// A building may carry neither, either or both properties, and the null checks keep
			// the absent ones null.
			var tokenIncome = JsonClassHelper.GetJToken<JObject>(obj, "coins_income");
			if (tokenIncome != null)
			{
				coins_income = JsonClassHelper.ReadStronglyTypedObject<JMCoinsIncomeProperty>(tokenIncome);
			}

			var tokenBait = JsonClassHelper.GetJToken<JObject>(obj, "bait_generation");
			if (tokenBait != null)
			{
				bait_generation = JsonClassHelper.ReadStronglyTypedObject<JMBaitGenerationProperty>(tokenBait);
			}
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMBuilding()
		{
		}
		#endregion
	}
}
