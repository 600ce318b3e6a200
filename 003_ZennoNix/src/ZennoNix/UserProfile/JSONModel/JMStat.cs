/*
 * Holds two string values, value1 and value2, left null by the empty constructor or read from the
 * same-named keys of a JObject.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMStat
    {
        public string value1;
        public string value2;

        public JMStat() 
        {
        }
        public JMStat(JObject obj) 
        {
            value1 = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "value1"));
            value2 = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "value2"));
        }
    }
}
