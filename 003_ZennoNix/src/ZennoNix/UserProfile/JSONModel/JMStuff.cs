/*
 * Holds a type code, a cur value and a JMItem array, readable both through the Prime31 attribute
 * mapping and through the JObject constructor.
 */
using Prime31;
using System.Collections;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;


namespace ZennoNix.UserProfile.JSONModel {
public class JMStuff {
        [P31DeserializeableField("type")]
        public int type;
        [P31DeserializeableField("cur")]
        public int cur;
        [P31DeserializeableField("items", typeof(Hashtable), true)]
        public JMItem[] items;
        
public JMStuff() {}
	
 public JMStuff(JObject obj)
    {
        type = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "type"));
        cur = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "cur"));
        // Each array element's token is passed to ReadStronglyTypedObject<JMItem>, and the object
        // ReadArray returns is cast to JMItem[].
        items = (JMItem[]) JsonClassHelper.ReadArray<JMItem>(JsonClassHelper.GetJToken<JArray>(obj, "items"), JsonClassHelper.ReadStronglyTypedObject<JMItem>, typeof(JMItem[]));
    }
}
}
