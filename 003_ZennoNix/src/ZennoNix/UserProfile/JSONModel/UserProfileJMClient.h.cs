/*
 * Adds JMClient's constructors: the JSON one reads "type" as a string and "count" as an integer,
 * and the default one leaves type null and count zero.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMClient
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMClient(JObject obj)
		{
			type = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "type"));
			count = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "count"));
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMClient()
		{
		}
		#endregion
	}
}
