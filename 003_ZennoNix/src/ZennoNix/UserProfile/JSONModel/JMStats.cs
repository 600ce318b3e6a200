/*
 * Groups a profile's statistics: a JMStatsGeneral summary, per-species JMStatsFishSpecies entries,
 * place lists for locations and lakes, one JMStatsFishingPlaces object for friends' lakes, and
 * tournament entries. The empty constructor allocates every member so it can be filled without
 * null checks. The JObject constructor reads each member from the key of the same name, nested
 * objects via ReadStronglyTypedObject and arrays via ReadArray, each array copied into a new List.
 */
using System.Collections.Generic;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMStats
    {
        public JMStatsGeneral general;
        public List<JMStatsFishSpecies> species;
        public List<JMStatsFishingPlace> locations;
        public List<JMStatsFishingPlace> lakes;
        /// <summary>
        /// Unlike locations and lakes, which are lists of JMStatsFishingPlace, friends' lakes are a
        /// single JMStatsFishingPlaces object, and the JObject constructor reads this key with
        /// GetJToken&lt;JObject&gt;, not as an array.
        /// </summary>
        public JMStatsFishingPlaces friends_lakes;
        public List<JMStatsTournament> tournaments;

        public JMStats() 
        {
            general = new JMStatsGeneral();
            species = new List<JMStatsFishSpecies>();
            locations = new List<JMStatsFishingPlace>();
            lakes = new List<JMStatsFishingPlace>();
            friends_lakes = new JMStatsFishingPlaces();
            tournaments = new List<JMStatsTournament>();
        }
        public JMStats(JObject obj) 
        {
            general = JsonClassHelper.ReadStronglyTypedObject<JMStatsGeneral>(JsonClassHelper.GetJToken<JObject>(obj, "general"));
            species = new List<JMStatsFishSpecies>(JsonClassHelper.ReadArray<JMStatsFishSpecies>(JsonClassHelper.GetJToken<JArray>(obj, "species"), JsonClassHelper.ReadStronglyTypedObject<JMStatsFishSpecies>, typeof(JMStatsFishSpecies[])));
            locations = new List<JMStatsFishingPlace>(JsonClassHelper.ReadArray<JMStatsFishingPlace>(JsonClassHelper.GetJToken<JArray>(obj, "locations"), JsonClassHelper.ReadStronglyTypedObject<JMStatsFishingPlace>, typeof(JMStatsFishingPlace[])));
            lakes = new List<JMStatsFishingPlace>(JsonClassHelper.ReadArray<JMStatsFishingPlace>(JsonClassHelper.GetJToken<JArray>(obj, "lakes"), JsonClassHelper.ReadStronglyTypedObject<JMStatsFishingPlace>, typeof(JMStatsFishingPlace[])));
            friends_lakes = JsonClassHelper.ReadStronglyTypedObject<JMStatsFishingPlaces>(JsonClassHelper.GetJToken<JObject>(obj, "friends_lakes"));
            tournaments = new List<JMStatsTournament>(JsonClassHelper.ReadArray<JMStatsTournament>(JsonClassHelper.GetJToken<JArray>(obj, "tournaments"), JsonClassHelper.ReadStronglyTypedObject<JMStatsTournament>, typeof(JMStatsTournament[])));
        }
    }
}
