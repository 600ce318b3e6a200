/*
 * Holds fishing statistics with the same three numeric keys as JMStatsFishingPlace but no id, each
 * read from the same-named JSON key.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMStatsFishingPlaces {
	public float max_weight;
	public int total;
	public long played_time;
	/// <summary>
	/// All three counters start at zero.
	/// </summary>
	public JMStatsFishingPlaces() {}
	
 public JMStatsFishingPlaces(JObject obj)
    {
        played_time = JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(obj, "played_time"));
        max_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "max_weight"));
        total = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "total"));
    }
}
}
