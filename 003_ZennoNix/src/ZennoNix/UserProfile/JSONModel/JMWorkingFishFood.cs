/*
 * Holds one working fish food entry: an id and a time kept as a string, both read from the
 * same-named JSON keys.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMWorkingFishFood {
	public string id;
	public string time;
	public JMWorkingFishFood() {}
	
 public JMWorkingFishFood(JObject obj)
    {
        id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
        time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "time"));
    }
}
}
