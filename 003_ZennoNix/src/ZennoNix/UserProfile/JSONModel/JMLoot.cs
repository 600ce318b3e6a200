/*
 * Pairs a loot name with an integer count, both read from JSON without presence checks.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMLoot
    {
        public string loot;
        public int count;

        public JMLoot()
        {
        }

        public JMLoot(JObject obj)
        {
            loot = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "loot"));
            count = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "count"));
        }
    }
}
