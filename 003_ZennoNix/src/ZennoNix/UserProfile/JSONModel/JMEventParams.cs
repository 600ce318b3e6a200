/*
 * Carries an event's optional parameters. Each known key is copied into its own field only when
 * its token is present. Every string-valued property is also kept as a name/value pair in a list.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

using IxleNor.Common;

using System.Collections.Generic;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMEventParams
    {
        public string error;
        public string time;
        public string uuid;

        public string itemId;
        /// <summary>
        /// Nullable so that an absent key stays null instead of reading as 0.
        /// </summary>
        public int? quantity;

        public string message;

        public string user_id;
        public string user_name;
        public bool? accepted;


        /// <summary>
        /// Marked NonSerialized, so binary serialization skips this list; both constructors create
        /// it anew.
        /// </summary>
        [System.NonSerialized]
        public List<Pair<string, string>> dictionary;

        public JMEventParams()
        {
            dictionary = new List<Pair<string, string>>();
        }

        public JMEventParams(JObject obj)
        {
            // One token variable is reused for each key; a null token leaves that field at its
            // default null.
            JToken t = JsonClassHelper.GetJToken<JValue>(obj, "error");
            if (t != null) error = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "time");
            if (t != null) time = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "uuid");
            if (t != null) uuid = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "itemId");
            if (t != null) itemId = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "quantity");
            // Quantity is read as a string and parsed with int.Parse, so text that is not a whole
            // number throws FormatException and aborts construction.
            if (t != null) quantity = int.Parse(JsonClassHelper.ReadString(t));
            t = JsonClassHelper.GetJToken<JValue>(obj, "message");
            if (t != null) message = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "user_id");
            if (t != null) user_id = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "user_name");
            if (t != null) user_name = JsonClassHelper.ReadString(t);
            t = JsonClassHelper.GetJToken<JValue>(obj, "accepted");
            if (t != null) accepted = JsonClassHelper.ReadBoolean(t);

            dictionary = new List<Pair<string, string>>();

            // Collects every property whose value is a JSON string, in document order; numbers,
            // booleans and nested objects are left out, so "quantity" only appears here when it
            // was sent as a string.
            foreach (var p in obj.Properties()) {
                if (p.Type.Equals(JTokenType.Property) && p.Value.Type.Equals(JTokenType.String)) {
                    dictionary.Add(new Pair<string, string>(p.Name, JsonClassHelper.ReadString(p.Value)));
                }
            }
        }
    }
}
