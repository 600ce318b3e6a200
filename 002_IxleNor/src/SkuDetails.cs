using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

/// <summary>
/// A product's store listing as the Java billing side describes it.
/// </summary>
public class SkuDetails
{
    public SkuDetails(JObject obj)
    {
        productId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "productId"));
        price = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "price"));
    }

    /// <summary>
    /// Expects an object holding a "Details" array; returns null when none comes back.
    /// </summary>
    public static SkuDetails[] ParseFromJson(string jsonString) {
        JObject obj = JObject.Parse(jsonString);
        JArray jarr = JsonClassHelper.GetJToken<JArray>(obj, "Details");
        if (jarr != null) {
            return JsonClassHelper.ReadArray<SkuDetails>(
                jarr,
                JsonClassHelper.ReadStronglyTypedObject<SkuDetails>,
                typeof(SkuDetails[]));
        }
        return null;
    }

    public string productId;

    public string price;
}
