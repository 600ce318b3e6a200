/*
 * Adds JMEnergy's constructors: the JSON one reads "current" as a float and "lastTime" as a
 * string, and the default one leaves them 0 and null.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMEnergy
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMEnergy(JObject obj)
		{
			current = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "current"));
			lastTime = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "lastTime"));
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMEnergy()
		{
		}
		#endregion
	}
}
