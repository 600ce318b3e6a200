/*
 * Represents one event with a string id, an integer type and a nested parameter object, all read
 * from JSON.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMEvent
    {
        public string id;
        public int type;
        public JMEventParams @params;

        public JMEvent()
        {
        }

        public JMEvent(JObject obj)
        {
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            type = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "type"));
            // The nested "params" object is turned into a JMEventParams by the helper's strongly
            // typed reader.
            @params = JsonClassHelper.ReadStronglyTypedObject<JMEventParams>(JsonClassHelper.GetJToken<JObject>(obj, "params"));
        }
    }
}
