using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {
}
