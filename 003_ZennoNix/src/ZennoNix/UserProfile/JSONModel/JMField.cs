/*
 * A map type that adds nothing to JMBaseMap; both constructors defer to the base.
 */
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMField : JMBaseMap
    {
        public JMField()
        {
        }

        public JMField(JObject obj) : base(obj)
        {
        }
    }
}
