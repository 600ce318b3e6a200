/*
 * Adds JMCoinsIncomeProperty's constructors: the JSON one fills last from the object's "last"
 * value, and the default one leaves it null.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMCoinsIncomeProperty
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMCoinsIncomeProperty(JObject obj)
		{
			last = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "last"));
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMCoinsIncomeProperty()
		{
		}
		#endregion
	}
}
