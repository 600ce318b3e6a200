/*
 * Holds overall fishing statistics (total weight, fish counts, the favr_baits and favr_lure
 * strings and loot counters), each copied from the same-named key of a JSON object.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMStatsGeneral {
	public float total_weight;
	public int total_hard_roe_fishes;
	public int trophy_fishes;
	public int monster_fishes;
	public string favr_baits;
	public string favr_lure;
	public int chums_used;
	public int loots;
	public int completed_loots;
	/// <summary>
	/// Leaves both strings null and every number zero.
	/// </summary>
	public JMStatsGeneral() {}
	
 /// <summary>
 /// Reads nine keys: total_weight goes through ReadFloat, the two favr strings through ReadString
 /// and the rest through ReadInteger, so changing a field's type means changing its reader call
 /// too.
 /// </summary>
 public JMStatsGeneral(JObject obj)
    {
        total_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "total_weight"));
        total_hard_roe_fishes = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "total_hard_roe_fishes"));
        trophy_fishes = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "trophy_fishes"));
        monster_fishes = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "monster_fishes"));
        favr_baits = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "favr_baits"));
        favr_lure = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "favr_lure"));
        chums_used = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "chums_used"));
        loots = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "loots"));
        completed_loots = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "completed_loots"));
    }
}
}
