/*
 * Describes one friend request by user id, name, request time and request id, set directly or read
 * from JSON.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMFriendRequest
    {
        public string userId;
        public string name;
        /// <summary>
        /// request_time is kept as the raw string, not parsed into a date.
        /// </summary>
        public string request_time;
        public string request_id;

        public JMFriendRequest(string userId, string name, string request_time, string request_id)
        {
            this.userId = userId;
            this.name = name;
            this.request_time = request_time;
            this.request_id = request_id;
        }

        /// <summary>
        /// Reads the same four keys as strings; there is no parameterless constructor.
        /// </summary>
        public JMFriendRequest(JObject obj)
        {
            userId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "userId"));
            name = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "name"));
            request_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "request_time"));
            request_id = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "request_id"));
        }
    }
}
