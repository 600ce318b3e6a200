using System;
using Newtonsoft.Json.Linq;

namespace JsonCSharpClassGenerator
{
    /// <summary>
    /// Reads the values of the generated JSON model classes from Newtonsoft tokens.
    /// </summary>
    public static class JsonClassHelper
    {
        /// <summary>
        /// The token under the key as T, or null when the key is missing or holds JSON null.
        /// </summary>
        public static T GetJToken<T>(JObject obj, string key) where T : JToken
        {
            if (obj == null) return null;
            JToken token;
            if (!obj.TryGetValue(key, out token) || token.Type == JTokenType.Null) return null;
            return token as T;
        }

        /// <summary>
        /// JObject.Parse turns ISO date strings into date tokens; they are read back as the ISO
        /// text they came from.
        /// </summary>
        public static string ReadString(JToken token)
        {
            if (token != null && token.Type == JTokenType.Date)
            {
                return ((DateTime)token).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", System.Globalization.CultureInfo.InvariantCulture);
            }
            return token == null ? null : (string)token;
        }

        public static int ReadInteger(JToken token)
        {
            return (int)token;
        }

        public static long ReadLong(JToken token)
        {
            return (long)token;
        }

        public static float ReadFloat(JToken token)
        {
            return (float)token;
        }

        public static bool ReadBoolean(JToken token)
        {
            return (bool)token;
        }

        public static object ReadObject(JToken token)
        {
            return token;
        }

        /// <summary>
        /// Builds T through its (JObject) constructor; null stays null.
        /// </summary>
        public static T ReadStronglyTypedObject<T>(JToken token) where T : class
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            return (T)Activator.CreateInstance(typeof(T), (JObject)token);
        }

        /// <summary>
        /// Reads each element with the reader; a null array gives null.
        /// </summary>
        public static T[] ReadArray<T>(JArray array, Func<JToken, T> reader, Type arrayType)
        {
            if (array == null) return null;
            var result = (T[])Array.CreateInstance(arrayType.GetElementType(), array.Count);
            for (int i = 0; i < array.Count; i++)
            {
                result[i] = reader(array[i]);
            }
            return result;
        }
    }
}
