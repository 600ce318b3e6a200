/*
 * Ties a location id to a list of JMWorkingFishFood entries, either started empty for a given id
 * or filled from JSON.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMFishingLocation
    {
        public string id;
        public List<JMWorkingFishFood> working_fish_food;

        public JMFishingLocation(string id)
        {
            this.id = id;
            working_fish_food = new List<JMWorkingFishFood>();
        }

        public JMFishingLocation(JObject obj)
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            // The helper reads the "working_fish_food" array element by element into a
            // JMWorkingFishFood[], which is then copied into a mutable List.
            working_fish_food = new List<JMWorkingFishFood>((JMWorkingFishFood[])JsonClassHelper.ReadArray
                <JMWorkingFishFood>(JsonClassHelper.GetJToken<JArray>(obj, "working_fish_food"), JsonClassHelper.ReadStronglyTypedObject<JMWorkingFishFood>, typeof(JMWorkingFishFood[])));
        }
    }
}
