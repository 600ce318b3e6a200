using System;

namespace iGUI
{
    /// <summary>
    /// Registers a smart object script with its prefab: the Resources path of the prefab, and how
    /// many instances of it may live at once (0, the default, means no limit). SmartPrefab.Create
    /// names the new element after the prefab and removes the oldest instances over the limit.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class iGUIRegisterPrefabAttribute : Attribute
    {
        public iGUIRegisterPrefabAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public int instanceLimit;
    }
}
