/*
 * Holds a user id and a JMProfile, built from a JSON string, an already parsed JObject or nothing.
 */
using Prime31;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;
using UnityEngine;
using IxleNor;

namespace ZennoNix.UserProfile.JSONModel {
	/// <summary>
	/// User representation in JSON.
	/// </summary>
	public class JMUser {
		public string userId;
		public JMProfile profile;


public JMUser() {
            profile = new JMProfile();
        }
        
public JMUser(string json) : this(JObject.Parse(json)) { }
	
 public JMUser(JObject obj)
    {
        userId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "userId"));
        // When the profile key gives no object token (null), a fresh JMProfile is used, so a
        // missing profile yields an empty profile rather than a null field.
        JToken jToken = JsonClassHelper.GetJToken<JObject>(obj, "profile");
        if (jToken != null)
        {
            profile = JsonClassHelper.ReadStronglyTypedObject<JMProfile>(jToken);
        }
        else
        {
            profile = new JMProfile();
        }
    }
}
}
