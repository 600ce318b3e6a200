/*
 * Holds statistics for one species name: max_weight as a float and total as an integer, left at
 * null or 0 by the empty constructor or read from same-named JObject keys, max_weight through
 * ReadFloat.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMStatsFishSpecies
    {
        public string species;
        public float max_weight;
        public int total;

        public JMStatsFishSpecies() 
        {
        }
        public JMStatsFishSpecies(JObject obj) 
        {
            species = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "species"));
            max_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "max_weight"));
            total = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "total"));
        }
    }
}
