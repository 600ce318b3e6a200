/*
 * Holds tournament progress figures (highest and total weight as floats and a species count), each
 * read from the same-named JSON key; JMTournament and JMTournamentBot each hold one.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;


namespace ZennoNix.UserProfile.JSONModel {
public class JMTournamentState {
        public float highest_weight;
        public float total_weight;
        public int species_number;
        
public JMTournamentState() {}
	
 public JMTournamentState(JObject obj)
    {
        highest_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "highest_weight"));
        total_weight = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "total_weight"));
        species_number = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "species_number"));
    }
}
}
