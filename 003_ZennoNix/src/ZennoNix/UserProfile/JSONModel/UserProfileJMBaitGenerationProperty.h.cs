/*
 * Adds JMBaitGenerationProperty's constructors: the JSON one fills last from the object's "last"
 * value, and the default one leaves it null.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	
	public partial class JMBaitGenerationProperty
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMBaitGenerationProperty(JObject obj)
		{
			last = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "last"));
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMBaitGenerationProperty()
		{
		}
		#endregion
	}
}
