/*
 * Records a completed quest by its id alone, set directly or read from the "id" key of a JObject.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMQuestCompleted
    {
        public string id;

        public JMQuestCompleted(string id) 
        {
            this.id = id;
        }
        public JMQuestCompleted(JObject obj) 
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
        }
    }
}
