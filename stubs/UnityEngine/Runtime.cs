// Stand-in for the Unity engine: application, time, logging, resources, player prefs and the
// device (input, screen, camera, audio, Android). Values are held, not rendered or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's engine classes for application state, time, logging, resource loading,
    /// player prefs and an Android device, holding values without rendering or playing them. Debug
    /// messages go to the console and to the single callback set by
    /// Application.RegisterLogCallback. Resources and PlayerPrefs read files beside the program.
    /// Static Java calls are recorded in AndroidJavaObject.Calls, and billing answers are queued
    /// until DeliverMessages sends them to the AndroidStoreKitManager object.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, Russian, German, French, Spanish, Italian, Unknown }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_logCallback;

        public static string loadedLevelName { get; internal set; }
        /// <summary>The stand-in is an Android player: the device is AndroidJavaClass.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// This stub always reports a local network and English, unlike Unity, which reports the
        /// device's actual reachability and system language.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void LoadLevel(string name) { Host.RequestLevel(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Host.RequestLevel(name);
            Host.SceneBuilder += Done;
            return op;

            void Done(string loaded)
            {
                op.m_done = true;
                Host.SceneBuilder -= Done;
            }
        }

        public static void Quit() { Host.Quit(); }

        public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            var callback = s_logCallback;
            if (callback != null) callback(condition, stackTrace, type);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>The stand-in runs as a release player.</summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }

        public static void LogException(Exception e)
        {
            Console.WriteLine(e);
            Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        internal static void Write(object message, LogType type)
        {
            var text = message == null ? "Null" : message.ToString();
            Console.WriteLine(text);
            Application.Log(text, "", type);
        }
    }

    public class TextAsset : Object
    {
        internal string m_text;
        public string text { get { return m_text; } }
        /// <summary>
        /// Here bytes re-encodes the text as UTF-8, whereas Unity returns the raw bytes of the
        /// asset file.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_text); } }
    }

    public static class Resources
    {
        static readonly Type[] s_artTypes = { typeof(Texture), typeof(AudioClip), typeof(Font), typeof(Material), typeof(Shader), typeof(GameObject) };

        /// <summary>The Resources folder beside the program.</summary>
        public static string Root { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }

        /// <summary>
        /// A text file under Resources gives a TextAsset; a .prefab file (one component type a line)
        /// an inactive GameObject holding those components; missing art a blank placeholder, a
        /// texture when no type is asked.
        /// </summary>
        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            var file = FindFile(path);
            if (file != null && file.EndsWith(".prefab")) return LoadPrefab(file);
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset { name = Path.GetFileName(path), m_text = File.ReadAllText(file) };
            // When no file is found, this stub returns a blank inactive placeholder (a texture
            // when no type is asked) instead of null. Unity's Resources.Load returns null for a
            // missing asset.
            if (file == null && type == null) return Placeholder(typeof(Texture2D), Path.GetFileName(path));
            if (type != null && s_artTypes.Any(t => t.IsAssignableFrom(type))) return Placeholder(type, Path.GetFileName(path));
            return null;
        }

        static GameObject LoadPrefab(string file)
        {
            var go = new GameObject(Path.GetFileNameWithoutExtension(file)) { active = false };
            foreach (var line in File.ReadAllLines(file))
                if (line.Trim().Length > 0 && !line.StartsWith("#")) go.AddComponent(line.Trim());
            return go;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), type))
                .Where(o => o != null).ToArray();
        }

        static string FindFile(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name) { active = false };
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    /// <summary>Kept in a file beside the program (or where UNITY_PLAYERPREFS says).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerPrefs.txt");
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 2) s_values[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
                    }
                return s_values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return HasKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return HasKey(key) && float.TryParse(Values[key], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue) { return HasKey(key) ? Values[key] : defaultValue; }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)).ToArray());
        }
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName { get { return "Stand-in"; } }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32, RGB24, DXT1, DXT5 }

    public class Texture2D : Texture
    {
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format, mipmap and linear arguments are ignored here; Unity uses them to create the
        /// texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
    }

    public class Font : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Material material = new Material();
    }

    /// <summary>
    /// Plays nothing: a clip that starts to be heard prints "Audio: NAME"; a looping one muted or
    /// unmuted while it plays prints "Audio: NAME muted" or "Audio: NAME" (a one-shot clip is over).
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        bool m_mute;
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get { return m_mute; }
            set
            {
                if (value == m_mute) return;
                m_mute = value;
                if (isPlaying && loop) Console.WriteLine("Audio: " + clip.name + (value ? " muted" : ""));
            }
        }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying && !m_mute) Console.WriteLine("Audio: " + clip.name);
        }

        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// DrawSphere has an empty body here, while Unity draws a sphere gizmo in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// The Android device: static calls on a Java class are recorded in Calls, and answered by
    /// Answers. The game activity's billing side answers as a device whose store supports billing,
    /// lists every asked product and is not paid: a purchase is reported cancelled, unless a test's
    /// own call sets PaysPurchases. It answers as the Java side does, by a message to the
    /// AndroidStoreKitManager object on a later frame. Notification calls are printed.
    /// </summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();

        /// <summary>Whether a purchase is paid; the stand-in's store is not, until a test says so.</summary>
        public static bool PaysPurchases;

        /// <summary>The store's paid and not yet consumed purchases, as purchase JSON.</summary>
        public static readonly List<string> OwnedPurchases = new List<string>();

        /// <summary>The URL the app was started with (none unless the user gives one).</summary>
        public static string StartupUrl = "";

        /// <summary>
        /// Answers to static calls, by method name: the app's start URL, the notifications printed,
        /// and the billing calls answered as described above.
        /// </summary>
        public static readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>
        {
            { "getStartUpURL", args => StartupUrl },
            { "ScheduleNotification", Notify }, { "CancelScheduledNotifications", Notify }, { "CancelShownNotifications", Notify },
            { "IsAndroidIAPSupported", args => Billing("IsAndroidIAPSupportedCallback", "true") },
            { "RequestPurchaseItemDescriptions", args => Billing("RequestPurchaseItemDescriptionsCallback",
                "{\"Details\":[" + string.Join(",", Convert.ToString(args[0]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(id => "{\"productId\":" + Quote(id) + ",\"price\":\"$0.99\"}").ToArray()) + "]}") },
            { "MakePurchase", args => PaysPurchases ? Billing("MakePurchaseCallback", Buy(Convert.ToString(args[0]))) : Billing("MakePurchaseCancelledCallback", "") },
            { "ConsumePurchase", args => Billing("ConsumePurchaseCallback", Consume(Convert.ToString(args[0]))) },
            { "RestoreTransactions", args => "{\"Purchases\":[" + string.Join(",", OwnedPurchases.ToArray()) + "]}" },
        };

        static readonly List<KeyValuePair<string, string>> s_messages = new List<KeyValuePair<string, string>>();

        static object Notify(object[] args)
        {
            Debug.Log("Device: " + Calls[Calls.Count - 1]);
            return null;
        }

        readonly string m_className;

        public AndroidJavaObject(string className) { m_className = className; }

        /// <summary>
        /// Besides recording the call, this stub only runs a matching Answers entry and otherwise
        /// does nothing, unlike Unity, which invokes the static method of the Java class.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
            Func<object[], object> answer;
            if (Answers.TryGetValue(methodName, out answer)) answer(args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            Func<object[], object> answer;
            // A method with no Answers entry gives default(T) here, whereas Unity calls into Java
            // and throws when the method does not exist.
            return Answers.TryGetValue(methodName, out answer) ? (T)answer(args) : default(T);
        }

        void Record(string methodName, object[] args)
        {
            Calls.Add(m_className + "." + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a)).ToArray()) + ")");
        }

        /// <summary>Queues the Java side's message to the store kit object for the next frame.</summary>
        static object Billing(string callback, string payload)
        {
            s_messages.Add(new KeyValuePair<string, string>(callback, payload));
            return null;
        }

        static string Buy(string sku)
        {
            var token = Guid.NewGuid().ToString("N");
            var purchase = "{\"orderId\":" + Quote("GPA." + token.Substring(0, 16)) + ",\"packageName\":\"com.brilarex.fishing\",\"sku\":" + Quote(sku)
                + ",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0,\"developerPayload\":\"\",\"token\":" + Quote(token) + "}";
            OwnedPurchases.Add(purchase);
            return purchase;
        }

        /// <summary>Removes the purchase with the given purchase JSON's token from the store.</summary>
        static string Consume(string purchaseJson)
        {
            var token = System.Text.RegularExpressions.Regex.Match(purchaseJson, "\"token\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
            OwnedPurchases.RemoveAll(p => p.Contains("\"token\":" + Quote(token)));
            return purchaseJson;
        }

        static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

        /// <summary>Sends the queued billing messages, as the Java side's UnitySendMessage does.</summary>
        internal static void DeliverMessages()
        {
            var messages = s_messages.ToArray();
            s_messages.Clear();
            foreach (var m in messages)
            {
                Debug.Log("Device: AndroidStoreKitManager." + m.Key + "(" + m.Value + ")");
                var target = GameObject.Find("AndroidStoreKitManager");
                if (target != null) target.SendMessage(m.Key, m.Value);
                else Debug.LogWarning("SendMessage: object AndroidStoreKitManager not found");
            }
        }

        /// <summary>A fresh device: no queued messages, no owned purchases, unpaid, started without a URL.</summary>
        internal static void Reset()
        {
            s_messages.Clear();
            OwnedPurchases.Clear();
            PaysPurchases = false;
            StartupUrl = "";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
