/*
 * Represents one item by id with an optional amount, charge and broken flag.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMItem
    {
        public string id;
        /// <summary>
        /// Nullable so that a key missing from JSON stays null and can be told apart from 0 or
        /// false.
        /// </summary>
        public int? amount;
        public int? charge;
        public bool? broken;

        public JMItem()
        {
        }

        public JMItem(JObject obj)
        {
            // id is read unconditionally, while the other three are only assigned when their token
            // is non-null.
            id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "id"));
            JToken t = JsonClassHelper.GetJToken<JValue>(obj, "amount");
            if (t != null) amount = JsonClassHelper.ReadInteger(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "charge");
            if (t != null) charge = JsonClassHelper.ReadInteger(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "broken");
            if (t != null) broken = JsonClassHelper.ReadBoolean(t);
        }
    }
}
