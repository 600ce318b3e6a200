/*
 * Holds one friend's id, name, level, attraction and three action counters, filled from a JSON
 * object or left at their defaults.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMFriend
    {
        public string userId;
        public int level;
        public int attraction;
        public string name;
        /// <summary>
        /// gift_actions, help_actions and visitor_actions are plain ints, so an instance made with
        /// the parameterless constructor has 0 for each.
        /// </summary>
        public int gift_actions;
        public int help_actions;
        public int visitor_actions;

        public JMFriend()
        {
        }

        public JMFriend(JObject obj)
        {
            // Every key is read without presence checks; userId and name stay strings while the
            // rest become ints.
            userId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "userId"));
            level = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "level"));
            attraction = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "attraction"));
            name = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "name"));
            gift_actions = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "gift_actions"));
            help_actions = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "help_actions"));
            visitor_actions = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "visitor_actions"));
        }
    }
}
