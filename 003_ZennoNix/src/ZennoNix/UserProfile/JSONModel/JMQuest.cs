/*
 * Holds one quest by id with a list of JMQuestConditionState entries, built either empty for a
 * given id or from a JObject whose "states" array is read element by element into a new list.
 */
using System.Collections.Generic;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMQuest
    {
        public string id;
        public List<JMQuestConditionState> states;

        public JMQuest(string id) 
        {
            this.id = id;
            states = new List<JMQuestConditionState> ();
        }
        public JMQuest(JObject obj) 
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            states = new List<JMQuestConditionState>(JsonClassHelper.ReadArray<JMQuestConditionState>(JsonClassHelper.GetJToken<JArray>(obj, "states"), JsonClassHelper.ReadStronglyTypedObject<JMQuestConditionState>, typeof(JMQuestConditionState[])));
        }
    }
}
