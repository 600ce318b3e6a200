/*
 * Holds an integer id, an amount count, a last string and an unlock flag, read from same-named
 * JObject keys through the integer, string and boolean readers; the empty constructor leaves id
 * and amount at 0, last null and unlock false.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMSpecies
    {
        public int id;
        public int amount;
        public string last;
        public bool unlock;

        public JMSpecies() 
        {
        }
        public JMSpecies(JObject obj) 
        {
            id = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            amount = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "amount"));
            last = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "last"));
            unlock = JsonClassHelper.ReadBoolean(JsonClassHelper.GetJToken<JValue>(obj, "unlock"));
        }
    }
}
