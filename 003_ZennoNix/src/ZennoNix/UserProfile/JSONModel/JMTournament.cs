/*
 * Holds one tournament: its id, a start time string, its own state record and the bot entries,
 * each bot carrying a separate JMTournamentState.
 */
using Prime31;
using System.Collections.Generic;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMTournament {
        public string id;
        public string start_time;
        public JMTournamentState state;
        public List<JMTournamentBot> bots;
        
/// <summary>
/// Starts with a zeroed state and an empty bot list so bots and totals can be added without null
/// checks; start_time stays null.
/// </summary>
public JMTournament(string id) {
            this.id = id;
            this.state = new JMTournamentState();
            this.bots = new List<JMTournamentBot>();
        }
	
 public JMTournament(JObject obj)
    {
        id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
        start_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "start_time"));
        state = JsonClassHelper.ReadStronglyTypedObject<JMTournamentState>(JsonClassHelper.GetJToken<JObject>(obj, "state"));
        // The parsed array is copied into a new List so bots can be added or removed later.
        bots = new List<JMTournamentBot>((JMTournamentBot[]) JsonClassHelper.ReadArray<JMTournamentBot>(JsonClassHelper.GetJToken<JArray>(obj, "bots"), JsonClassHelper.ReadStronglyTypedObject<JMTournamentBot>, typeof(JMTournamentBot[])));
    }
}
}
