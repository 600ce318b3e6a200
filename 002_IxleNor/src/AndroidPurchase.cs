/*
 * Builds purchase records from JSON. The constructor reads each public field from a JObject by
 * key. The two static parsers turn a JSON string into either one record or an array taken from its
 * "Purchases" key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

public class AndroidPurchase
{
    public AndroidPurchase(JObject obj)
    {
        orderId = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "orderId"));
        packageName = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "packageName"));

        // When the "sku" lookup gives null, the "productId" key is used instead, so
        // {"productId":"gold"} still yields sku "gold".
        JValue skuValue = JsonClassHelper.GetJToken<JValue>(obj, "sku")
            ?? JsonClassHelper.GetJToken<JValue>(obj, "productId");
        sku = JsonClassHelper.ReadString(skuValue);

        purchaseTime = JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(obj, "purchaseTime"));
        purchaseState = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "purchaseState"));
        developerPayload = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "developerPayload"));

        // The token uses the same fallback: "purchaseToken" is read only when the "token" lookup
        // gives null.
        JValue tokenValue = JsonClassHelper.GetJToken<JValue>(obj, "token")
            ?? JsonClassHelper.GetJToken<JValue>(obj, "purchaseToken");
        token = JsonClassHelper.ReadString(tokenValue);
    }

    public static AndroidPurchase ParseFromJson(string jsonString) {
        JObject obj = JObject.Parse(jsonString);
        return JsonClassHelper.ReadStronglyTypedObject<AndroidPurchase>(obj);
    }

    public static AndroidPurchase[] ParseArrayFromJson(string jsonString) {
        JObject obj = JObject.Parse(jsonString);
        // The string must be a JSON object, not a bare array. The records sit under "Purchases",
        // and when that lookup gives null the method returns null rather than an empty array.
        JArray jarr = JsonClassHelper.GetJToken<JArray>(obj, "Purchases");
        if (jarr != null) {
            return (AndroidPurchase[])JsonClassHelper.ReadArray<AndroidPurchase>(
                jarr,
                JsonClassHelper.ReadStronglyTypedObject<AndroidPurchase>,
                typeof(AndroidPurchase[]));
        }
        return null;
    }

    public string orderId;

    public string packageName;

    public string sku;

    public long purchaseTime;

    public int purchaseState;

    public string developerPayload;

    public string token;
}
