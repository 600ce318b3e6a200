/*
 * Holds a record for one tournament id: last_time kept as a string and the best place reached,
 * read from same-named JSON keys.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;


namespace ZennoNix.UserProfile.JSONModel {
public class JMStatsTournament {
        public string id;
        public string last_time;
        public int best_place;
        
/// <summary>
/// Starts a record with last_time null and best_place 0, before any placing is stored.
/// </summary>
public JMStatsTournament(string id) {
            this.id = id;
            best_place = 0;
        }
	
 public JMStatsTournament(JObject obj)
    {
        id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
        last_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "last_time"));
        best_place = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "best_place"));
    }
}
}
