/*
 * Holds one place's fishing statistics, each field copied from the same-named key of a JSON object
 * by a JsonClassHelper read.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMStatsFishingPlace {
	public string id;
	public float max_weight;
	public int total;
	public long played_time;
	/// <summary>
	/// Leaves id null and every number at zero.
	/// </summary>
	public JMStatsFishingPlace() {}
	
 public JMStatsFishingPlace(JObject obj)
    {
        id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
        played_time = JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(obj, "played_time"));
        max_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "max_weight"));
        total = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "total"));
    }
}
}
