/*
 * Records a plant's type string and the integer slot it occupies, read from a JSON object.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMPlant
    {
        public string type;
        public int slot;

        public JMPlant()
        {
        }

        public JMPlant(JObject obj)
        {
            type = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "type"));
            slot = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "slot"));
        }
    }
}
