/*
 * Holds the ids of what a player has equipped in five slots (rod, reel, lure, baits, finder),
 * built either empty or from a JSON object.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMEquippedItems
    {
        public int rod;
        public int reel;
        public int lure;
        /// <summary>
        /// сама прикормка на крючке
        /// </summary>
        public int baits;
        public int finder;

        /// <summary>
        /// Sets every slot to -1 rather than the int default of 0, before any data is known.
        /// </summary>
        public JMEquippedItems()
        {
            rod = -1;
            reel = -1;
            lure = -1;
            baits = -1;
            finder = -1;
        }

        /// <summary>
        /// Reads each slot as a plain integer with no presence check, unlike the nullable fields
        /// read elsewhere in this model.
        /// </summary>
        public JMEquippedItems(JObject obj)
        {
            rod = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "rod"));
            reel = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "reel"));
            lure = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "lure"));
            baits = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "baits"));
            finder = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "finder"));

        }
    }
}
