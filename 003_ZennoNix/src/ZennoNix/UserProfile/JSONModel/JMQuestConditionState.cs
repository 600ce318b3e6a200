/*
 * Holds one integer, number, used as the element type of JMQuest.states; it starts at 0 or is read
 * from a JObject's "number" key.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMQuestConditionState
    {
        public int number;

        public JMQuestConditionState() 
        {
            number = 0;
        }
        public JMQuestConditionState(JObject obj) 
        {
            number = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "number"));
        }
    }
}
