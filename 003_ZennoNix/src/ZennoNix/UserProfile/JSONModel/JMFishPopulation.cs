/*
 * Records the population of one species, with every value, including amount and growth time, kept
 * as the raw string from JSON.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMFishPopulation
    {
        public string species;
        public string amount;
        public string growth_time;
        public string state;

        public JMFishPopulation()
        {
        }

        /// <summary>
        /// Callers that need amount or growth_time as numbers or times have to parse these strings
        /// themselves.
        /// </summary>
        public JMFishPopulation(JObject obj)
        {
            species = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "species"));
            amount = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "amount"));
            growth_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "growth_time"));
            state = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "state"));
        }
    }
}
