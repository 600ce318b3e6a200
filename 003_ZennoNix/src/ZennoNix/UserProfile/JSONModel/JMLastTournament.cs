/*
 * Stores a tournament id and its end time as a string; the id-only constructor leaves end_time
 * null.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMLastTournament
    {
        public string id;
        public string end_time;

        public JMLastTournament(string id)
        {
            this.id = id;
        }

        public JMLastTournament(JObject obj)
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            end_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "end_time"));
        }
    }
}
