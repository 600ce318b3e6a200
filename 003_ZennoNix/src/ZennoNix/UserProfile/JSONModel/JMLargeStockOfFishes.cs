/*
 * Pairs a species name with an integer count, read from the "species" and "count" keys of a JSON
 * object.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMLargeStockOfFishes
    {
        public string species;
        public int count;

        public JMLargeStockOfFishes()
        {
        }

        public JMLargeStockOfFishes(JObject obj)
        {
            species = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "species"));
            count = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "count"));
        }
    }
}
