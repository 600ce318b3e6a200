/*
 * Describes one fish by species, weight and a roe flag, read from a JSON object.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMFish
    {
        public string species;
        public float weight;
        public bool roe;

        public JMFish()
        {
        }

        /// <summary>
        /// All three keys are read without presence checks into non-nullable fields.
        /// </summary>
        public JMFish(JObject obj)
        {
            species = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "species"));
            weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "weight"));
            roe = JsonClassHelper.ReadBoolean(JsonClassHelper.GetJToken<JValue>(obj, "roe"));
        }
    }
}
