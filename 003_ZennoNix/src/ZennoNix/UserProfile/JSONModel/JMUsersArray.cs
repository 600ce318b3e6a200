/*
 * Wraps the list of JMUser accounts read from the JSON accounts array, each element built by
 * ReadStronglyTypedObject<JMUser>; the default constructor starts with an empty list.
 */
using Prime31;
using System.Collections.Generic;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel {
public class JMUsersArray {
        public List<JMUser> accounts;
        
public JMUsersArray() {
            this.accounts = new List<JMUser>();
        }
	
 public JMUsersArray(JObject obj)
    {
        accounts = new List<JMUser>((JMUser[]) JsonClassHelper.ReadArray<JMUser>(JsonClassHelper.GetJToken<JArray>(obj, "accounts"), JsonClassHelper.ReadStronglyTypedObject<JMUser>, typeof(JMUser[])));
    }
}
}
