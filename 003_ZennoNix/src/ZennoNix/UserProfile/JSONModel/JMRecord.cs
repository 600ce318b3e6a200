/*
 * Pairs a userId string with a float val and a date string; the parameterless constructor leaves
 * all three at null or 0, while the JObject one reads each from its same-named key, val through
 * ReadFloat.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMRecord
    {
        public string userId;
        public float val;
        public string date;

        public JMRecord() 
        {
        }
        public JMRecord(JObject obj) 
        {
            userId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "userId"));
            val = JsonClassHelper.ReadFloat(JsonClassHelper.GetJToken<JValue>(obj, "val"));
            date = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "date"));
        }
    }
}
