/*
 * Holds one tournament bot entry: a user id, a display name and its own JMTournamentState, read
 * from a JSON object.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMTournamentBot {
        public string user_id;
        public string name;
        public JMTournamentState state;
        
/// <summary>
/// Creates a bot with a zeroed state object, leaving user_id and name null.
/// </summary>
public JMTournamentBot() {
            this.state = new JMTournamentState();
        }
	
 public JMTournamentBot(JObject obj)
    {
        user_id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "user_id"));
        name = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "name"));
        state = JsonClassHelper.ReadStronglyTypedObject<JMTournamentState>(JsonClassHelper.GetJToken<JObject>(obj, "state"));
    }
}
}
