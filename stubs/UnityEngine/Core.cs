// Stand-in for the Unity engine: objects, components, the frame loop and coroutines.
// Not Unity: a plain host that lets the game's scripts run. Messages (Awake, Start, Update,
// LateUpdate, OnGUI, OnDestroy, ...) are found by name, private ones too, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == (o as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>As Unity does, the object goes at the end of the current frame.</summary>
        public static void Destroy(Object obj) { if (obj) Host.PendingDestroys.Add(obj); }

        internal static void DestroyPending(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            if (go != null) { go.DestroyNow(); return; }
            var c = obj as Component;
            if (c != null) { c.gameObject.RemoveComponent(c); return; }
            obj.m_destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go != null) go.transform.Root.gameObject.m_keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindSceneObjectsOfType(type).Cast<Object>().FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type) { return FindSceneObjectsOfType(type); }

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.Objects.ToArray())
            {
                // A GameObject of the matching type is found even when it is inactive, unlike
                // Unity's FindObjectsOfType, which leaves out inactive objects. Components are
                // looked for only on active objects.
                if (type.IsInstanceOfType(go)) found.Add(go);
                else if (go.activeInHierarchy) found.AddRange(go.Components.Where(c => type.IsInstanceOfType(c)).Cast<Object>());
            }
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }

        public static Object Instantiate(Object original)
        {
            var go = original as GameObject;
            // A component is copied on its own and still points at the same gameObject, whereas
            // Unity clones the component's whole GameObject and returns the copy's component.
            if (go == null) return (Object)original.MemberwiseClone();
            return go.Clone(null);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public new string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() where T : class { return m_gameObject.ComponentsInChildren<T>(); }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        /// <summary>Changing it sends OnEnable or OnDisable, as Unity does.</summary>
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        readonly List<KeyValuePair<string, float>> m_invokes = new List<KeyValuePair<string, float>>();
        int m_invokeFrame = -1;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            m_coroutines.Add(co);
            co.Step(this);
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
            m_invokeFrame = Time.frameCount;
        }

        internal void RunCoroutinesAndInvokes()
        {
            foreach (var co in m_coroutines.ToArray())
            {
                // A coroutine whose object goes inactive is kept and resumes if the object becomes
                // active again, whereas Unity stops the coroutines of a deactivated GameObject for
                // good.
                if (!this || !gameObject.activeInHierarchy) return;
                co.Step(this);
            }
            m_coroutines.RemoveAll(c => c.IsDone);
            // An invoke runs on a later frame than the one it was asked in, after the object's Start.
            if (m_invokeFrame == Time.frameCount || !m_started) return;
            foreach (var inv in m_invokes.ToArray())
            {
                if (inv.Value > Time.time) continue;
                m_invokes.Remove(inv);
                Host.Send(this, inv.Key);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool m_keepOnLoad;
        bool m_active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_gameObject = this;
            Components.Add(t);
            Host.Objects.Add(this);
        }

        public Transform transform { get { return (Transform)Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool active
        {
            get { return m_active; }
            // Setting it only flips the flag, so no OnEnable or OnDisable is sent, while Unity
            // sends them to the scripts whose active state changes.
            set { m_active = value; }
        }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActiveRecursively(bool state)
        {
            // As with active, only the flags change and no OnEnable or OnDisable is sent, unlike
            // Unity.
            m_active = state;
            foreach (var child in transform.Children) child.gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className)
        {
            var type = Host.FindType(className);
            return type == null ? null : AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            Components.Add(c);
            Host.InitFields(c);
            // A component added while its object is inactive never gets Awake here, not even on
            // later activation, whereas Unity sends Awake when the object is first activated.
            if (activeInHierarchy)
            {
                Host.Send(c, "Awake");
                if (c is Behaviour && ((Behaviour)c).enabled) Host.Send(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() where T : class { return Components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return Components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() where T : class { return Components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : class { return ComponentsInChildren<T>().FirstOrDefault(); }

        internal T[] ComponentsInChildren<T>() where T : class
        {
            // Inactive children are searched too, unlike Unity's GetComponentsInChildren and
            // GetComponentInChildren, which skip inactive objects unless asked to include them.
            var list = new List<T>(Components.OfType<T>());
            foreach (var child in transform.Children) list.AddRange(child.gameObject.ComponentsInChildren<T>());
            return list.ToArray();
        }

        /// <summary>
        /// A message that no component declares is skipped silently, where Unity's SendMessage by
        /// default logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value) { foreach (var c in Components.ToArray()) Host.Send(c, methodName, value); }

        public static GameObject Find(string name)
        {
            // Only an exact match on the whole name is tried; Unity also accepts a slash-separated
            // path through the hierarchy.
            return Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        internal void RemoveComponent(Component c)
        {
            if (c.m_destroyed) return;
            // Only OnDestroy is sent, whereas Unity first sends OnDisable to an enabled script on
            // an active object.
            Host.Send(c, "OnDestroy");
            c.m_destroyed = true;
            Components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (m_destroyed) return;
            foreach (var child in transform.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in Components.ToArray()) if (!(c is Transform)) RemoveComponent(c);
            m_destroyed = true;
            transform.parent = null;
            Host.Objects.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.transform.position = transform.position;
            foreach (var c in Components.Skip(1))
            {
                // The copy is shallow: fields that refer to objects in the original hierarchy
                // still point at the originals, whereas Unity remaps references within the cloned
                // hierarchy to the copies.
                var cc = (Component)c.MemberwiseCloneComponent();
                cc.m_gameObject = copy;
                copy.Components.Add(cc);
                var mb = cc as MonoBehaviour;
                if (mb != null) mb.m_started = false;
            }
            foreach (var child in transform.Children.ToArray()) child.gameObject.Clone(copy.transform);
            if (parent != null) copy.transform.parent = parent;
            // Only Awake is sent, and to every copied component even when the copy is inactive;
            // Unity sends Awake and then OnEnable, and only to active objects.
            foreach (var c in copy.Components.Skip(1).ToArray()) Host.Send(c, "Awake");
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null) m_parent.Children.Remove(this);
                var world = position;
                m_parent = value;
                if (m_parent != null) m_parent.Children.Add(this);
                position = world;
            }
        }

        internal Transform Root { get { return m_parent == null ? this : m_parent.Root; } }

        public Vector3 position
        {
            // The parents' rotation and scale are ignored: the world position is the sum of the
            // parents' positions plus localPosition, unlike Unity.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        /// <summary>
        /// rotation is simply localRotation here, not combined with the parents' rotations as in
        /// Unity.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public int childCount { get { return Children.Count; } }
        public int GetChildCount() { return Children.Count; }
        public Transform GetChild(int index) { return Children[index]; }
        public Transform FindChild(string name) { return Children.FirstOrDefault(c => c.gameObject.name == name); }
        public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        int m_lastFrame = -1;

        internal Coroutine(IEnumerator routine) { m_stack.Push(routine); }

        internal bool IsDone { get { return m_stack.Count == 0; } }

        internal void Step(MonoBehaviour owner)
        {
            if (m_lastFrame == Time.frameCount) return;
            m_lastFrame = Time.frameCount;
            while (m_stack.Count > 0)
            {
                if (!Host.IsReady(m_wait)) return;
                m_wait = null;
                var top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { m_stack.Clear(); Debug.LogException(e); return; }
                if (!more) { m_stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator) { m_stack.Push((IEnumerator)current); continue; }
                m_wait = current;
                if (current is WaitForSeconds) ((WaitForSeconds)current).Until = Time.time + ((WaitForSeconds)current).Seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        internal float Until;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }


    /// <summary>
    /// The host's side of the stand-in: the live objects, the frame loop and the scene switch. The
    /// player stand-in (and tests) drive it; the game never calls it.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static string s_pendingLevel;

        /// <summary>Called with a scene name to put that scene's objects into the world.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>
        /// Called for each new component before its Awake, as Unity restores the references a
        /// designer set. No scene or prefab data is here, so by default each null
        /// [HideInInspector] public field of a component type, and each null public field holding
        /// a GUI (iGUI) element, gets a blank child object named after the field, holding that
        /// component.
        /// </summary>
        public static Action<Component> FieldInitializer = FillDesignerFields;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of the given length in game seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            AndroidJavaObject.DeliverMessages();
            foreach (var c in LiveBehaviours())
                if (c && !c.m_started) { c.m_started = true; Send(c, "Start"); }
            foreach (var c in LiveBehaviours()) if (c && c.m_started) Send(c, "Update");
            // Only enabled behaviours on active objects reach this call, so a disabled script's
            // coroutines pause, while Unity keeps running the coroutines of a disabled script.
            foreach (var c in LiveBehaviours()) if (c) c.RunCoroutinesAndInvokes();
            foreach (var c in LiveBehaviours()) if (c && c.m_started) Send(c, "LateUpdate");
            Event.current = Input.TakeEvent();
            // OnGUI is called once a frame with a single event, where Unity calls it at least
            // twice a frame, for a layout and a repaint event, plus once per input event.
            foreach (var c in LiveBehaviours()) if (c) Send(c, "OnGUI");
            Input.EndFrame();
            GUI.EndFrame();
            DestroyPendingObjects();
            if (s_pendingLevel != null) LoadPendingLevel();
        }

        internal static readonly List<Object> PendingDestroys = new List<Object>();

        static void DestroyPendingObjects()
        {
            // OnDestroy handlers may destroy more; those go in this frame too.
            while (PendingDestroys.Count > 0)
            {
                var obj = PendingDestroys[0];
                PendingDestroys.RemoveAt(0);
                Object.DestroyPending(obj);
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Objects.ToArray())
                if (go.activeInHierarchy)
                    list.AddRange(go.Components.OfType<MonoBehaviour>().Where(b => b.enabled));
            return list.Where(b => b).ToList();
        }

        /// <summary>Whether the build holds a scene of that name (the player says); Unity loads no other.</summary>
        public static Func<string, bool> SceneExists = name => true;

        internal static void RequestLevel(string name)
        {
            if (SceneExists(name)) s_pendingLevel = name;
            else Debug.Write("Level '" + name + "' can't be loaded: it is not a scene of this build.", LogType.Error);
        }

        static void LoadPendingLevel()
        {
            var name = s_pendingLevel;
            s_pendingLevel = null;
            foreach (var go in Objects.ToArray())
                if (go.transform.parent == null && !go.m_keepOnLoad) go.DestroyNow();
            Application.loadedLevelName = name;
            if (SceneBuilder != null) SceneBuilder(name);
        }

        /// <summary>As Unity quits: the scripts get OnApplicationQuit and PlayerPrefs are written.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (var c in LiveBehaviours()) if (c) Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and clears the frame state, for a fresh start.</summary>
        public static void Reset()
        {
            // OnDestroy handlers may make new objects; those go too.
            for (int round = 0; Objects.Count > 0 && round < 10; round++)
                foreach (var go in Objects.ToArray()) go.DestroyNow();
            Objects.Clear();
            PendingDestroys.Clear();
            s_pendingLevel = null;
            QuitRequested = false;
            AndroidJavaObject.Reset();
        }

        internal static bool IsReady(object wait)
        {
            if (wait == null) return true;
            if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).Until;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).IsDone;
            return true;
        }

        internal static void InitFields(Component c)
        {
            if (FieldInitializer != null) FieldInitializer(c);
        }

        public static void FillDesignerFields(Component c)
        {
            FillSerializableFields(c, 0);
            // A blank element whose type is being filled already gets no blank elements of its
            // own, so a type that holds itself does not nest forever.
            if (s_filling.Contains(c.GetType())) return;
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.GetValue(c) == null
                    && (f.IsDefined(typeof(HideInInspector), true) || IsKind(f.FieldType, "iGUIElement"))).ToList();
            // A scene's GUI layout lies in its root; a prefab's lies in the first element the GUI
            // designer lists, when that is a container other than an image proxy (which holds only
            // its loaded image). Images listed before it (a backdrop) lie in it too. Panels listed
            // first one after another are backdrops the script switches between (an item cell's
            // colours), so the layout lies beside them.
            var listed = fields.SkipWhile(f => IsKind(f.FieldType, "iGUIImage")).Take(2).ToList();
            bool backdrops = listed.Count == 2 && listed.All(f => IsKind(f.FieldType, "iGUIPanel"));
            var top = fields.FirstOrDefault(f => IsKind(f.FieldType, "iGUIRoot"))
                ?? (backdrops ? null : listed.Take(1).FirstOrDefault(f => IsKind(f.FieldType, "iGUIContainer") && !IsKind(f.FieldType, "iGUIImageProxy")));
            if (top != null) fields.Remove(top);
            Transform layoutTop = top == null ? null : Fill(c, top, c.transform);
            foreach (var f in fields) Fill(c, f, IsKind(f.FieldType, "iGUIRoot") ? c.transform : layoutTop ?? c.transform);
        }

        /// <summary>The types whose blank elements are being made.</summary>
        static readonly HashSet<Type> s_filling = new HashSet<Type>();

        static Transform Fill(Component c, FieldInfo f, Transform parent)
        {
            var child = new GameObject(f.Name);
            child.transform.parent = parent;
            bool outer = s_filling.Add(c.GetType());
            try { f.SetValue(c, f.FieldType == typeof(Transform) ? (object)child.transform : child.AddComponent(f.FieldType)); }
            finally { if (outer) s_filling.Remove(c.GetType()); }
            return child.transform;
        }

        /// <summary>Unity never leaves a public field of a [Serializable] class null: it makes one.</summary>
        static void FillSerializableFields(object o, int depth)
        {
            if (depth > 4) return;
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                if (!t.IsClass || t.Assembly == typeof(object).Assembly || typeof(Object).IsAssignableFrom(t) || !t.IsDefined(typeof(SerializableAttribute), false)
                    || t.GetConstructor(Type.EmptyTypes) == null || f.GetValue(o) != null) continue;
                var value = Activator.CreateInstance(t);
                FillSerializableFields(value, depth + 1);
                f.SetValue(o, value);
            }
        }

        static bool IsKind(Type type, string baseName)
        {
            for (; type != null; type = type.BaseType) if (type.Name == baseName) return true;
            return false;
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>Calls the named message on the component if its class declares it.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            var m = FindMessage(target.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                // A message that returns IEnumerator (such as Start) runs as a coroutine.
                var routine = m.Invoke(target, m.GetParameters().Length == 0 ? null : args) as IEnumerator;
                if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == argCount || x.GetParameters().Length == 0));
            s_methods[key] = m;
            return m;
        }
    }

    static class CloneExtensions
    {
        static readonly MethodInfo s_clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object MemberwiseCloneComponent(this Component c) { return s_clone.Invoke(c, null); }
    }
}
