/*
 * Extends JMBaseMap with a lake id and two lists, fish populations and working fish food, either
 * empty for a new id or filled from JSON.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMLake : JMBaseMap
    {
        public string id;
        public List<JMFishPopulation> fish_population;
        public List<JMWorkingFishFood> working_fish_food;

        public JMLake(string id)
        {
            this.id = id;
            fish_population = new List<JMFishPopulation>();
            working_fish_food = new List<JMWorkingFishFood>();
        }

        /// <summary>
        /// The base constructor reads the shared map data first; then the id is read, and each JSON
        /// array is materialised as an array by the helper and copied into a List.
        /// </summary>
        public JMLake(JObject obj) : base(obj)
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            fish_population = new List<JMFishPopulation>((JMFishPopulation[])JsonClassHelper.ReadArray<JMFishPopulation>(JsonClassHelper.GetJToken<JArray>(obj, "fish_population"), JsonClassHelper.ReadStronglyTypedObject<JMFishPopulation>, typeof(JMFishPopulation[])));
            working_fish_food = new List<JMWorkingFishFood>((JMWorkingFishFood[])JsonClassHelper.ReadArray<JMWorkingFishFood>(JsonClassHelper.GetJToken<JArray>(obj, "working_fish_food"), JsonClassHelper.ReadStronglyTypedObject<JMWorkingFishFood>, typeof(JMWorkingFishFood[])));
        }
    }
}
