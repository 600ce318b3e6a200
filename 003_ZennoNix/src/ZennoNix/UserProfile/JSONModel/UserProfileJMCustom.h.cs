/*
 * Adds JMCustom's constructors: the JSON one reads "val1" and "val2" as strings, and the default
 * one leaves both null.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMCustom
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMCustom(JObject obj)
		{
			val1 = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "val1"));
			val2 = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "val2"));
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMCustom()
		{
		}
		#endregion
	}
}
