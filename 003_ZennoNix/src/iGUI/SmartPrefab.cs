using System;
using System.Collections.Generic;

namespace iGUI
{
    /// <summary>
    /// An instance of a smart prefab, seen through its root element.
    /// </summary>
    public class SmartPrefab
    {
        /// <summary>
        /// The live instances made by Create of each script type registered with an instance
        /// limit, oldest first.
        /// </summary>
        private static readonly Dictionary<Type, List<SmartObjectBase>> s_limitedInstances = new Dictionary<Type, List<SmartObjectBase>>();

        protected SmartPrefab(iGUIElement guiElement)
        {
            GuiElement = guiElement;
        }

        public iGUIElement GuiElement { get; private set; }

        /// <summary>
        /// The prefab a script type stands for: the last part of its [iGUIRegisterPrefab] path, or
        /// else the type name.
        /// </summary>
        protected static string GetPrefabName(Type scriptType)
        {
            iGUIRegisterPrefabAttribute registration = GetRegistration(scriptType);
            if (registration == null || string.IsNullOrEmpty(registration.Path))
            {
                return scriptType.Name;
            }
            return registration.Path.Substring(registration.Path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Makes room for one more instance of the script type: when its registered instance limit
        /// is reached, the oldest instances are removed from their containers.
        /// </summary>
        protected static void RemoveInstancesOverLimit(Type scriptType)
        {
            iGUIRegisterPrefabAttribute registration = GetRegistration(scriptType);
            if (registration == null || registration.instanceLimit <= 0)
            {
                return;
            }

            List<SmartObjectBase> instances = GetLimitedInstances(scriptType);
            while (instances.Count >= registration.instanceLimit)
            {
                SmartObjectBase oldest = instances[0];
                instances.RemoveAt(0);
                oldest.GetComponent<iGUIElement>().RemoveFromParent();
            }
        }

        protected static void AddInstance(SmartObjectBase script)
        {
            iGUIRegisterPrefabAttribute registration = GetRegistration(script.GetType());
            if (registration != null && registration.instanceLimit > 0)
            {
                GetLimitedInstances(script.GetType()).Add(script);
            }
        }

        private static List<SmartObjectBase> GetLimitedInstances(Type scriptType)
        {
            List<SmartObjectBase> instances;
            if (!s_limitedInstances.TryGetValue(scriptType, out instances))
            {
                instances = new List<SmartObjectBase>();
                s_limitedInstances.Add(scriptType, instances);
            }
            // Instances destroyed since (with their scene, or removed by their owner) no longer
            // count.
            instances.RemoveAll(instance => !instance);
            return instances;
        }

        private static iGUIRegisterPrefabAttribute GetRegistration(Type scriptType)
        {
            object[] attributes = scriptType.GetCustomAttributes(typeof(iGUIRegisterPrefabAttribute), false);
            return attributes.Length > 0 ? (iGUIRegisterPrefabAttribute)attributes[0] : null;
        }
    }

    /// <summary>
    /// A smart prefab instance with its script. No prefab files are loaded: Create makes the
    /// prefab's root element in the container and adds the script to it, and the engine gives the
    /// script's designer-set element fields their elements.
    /// </summary>
    public class SmartPrefab<T> : SmartPrefab where T : SmartObjectBase
    {
        private SmartPrefab(iGUIElement guiElement, T script)
            : base(guiElement)
        {
            Script = script;
        }

        public T Script { get; private set; }

        public static SmartPrefab<T> Create(iGUIContainer container)
        {
            return Create(container, null);
        }

        /// <summary>
        /// Makes an instance of the named prefab in the container and initialises it. The prefab
        /// name is given when it differs from T's; the prefab's script is the type of that name
        /// when there is one deriving from T, else T. A null name takes T's own prefab.
        /// </summary>
        public static SmartPrefab<T> Create(iGUIContainer container, string prefabName)
        {
            Type scriptType = GetScriptType(prefabName);
            RemoveInstancesOverLimit(scriptType);

            iGUIContainer element = container.addElement<iGUIContainer>(prefabName ?? GetPrefabName(scriptType));
            T script = (T)element.gameObject.AddComponent(scriptType);
            AddInstance(script);
            script.InitSmartObject();

            return new SmartPrefab<T>(element, script);
        }

        /// <summary>
        /// Wraps an element that is already a prefab instance (such as the one an
        /// iGUISmartObjectHolder holds), without initialising it: its owner calls
        /// InitSmartObject. An instance whose script was not restored with it gets T added.
        /// </summary>
        public static SmartPrefab<T> CreateReferenceFromElement(iGUIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "No " + typeof(T).Name + " prefab instance to refer to");
            }

            T script = element.GetComponent<T>();
            if (script == null)
            {
                script = (T)element.gameObject.AddComponent(typeof(T));
            }
            return new SmartPrefab<T>(element, script);
        }

        private static Type GetScriptType(string prefabName)
        {
            if (prefabName != null)
            {
                Type named = typeof(T).Assembly.GetType(prefabName);
                if (named != null && !named.IsAbstract && typeof(T).IsAssignableFrom(named))
                {
                    return named;
                }
            }
            return typeof(T);
        }
    }
}
