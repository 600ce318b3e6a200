// Stand-in for the Prime31 plug-ins' JSON field attribute: metadata only.
using System;

namespace Prime31
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class P31DeserializeableFieldAttribute : Attribute
    {
        public readonly string key;
        public readonly Type type;
        public readonly bool isCollection;

        public P31DeserializeableFieldAttribute(string key) { this.key = key; }

        public P31DeserializeableFieldAttribute(string key, Type type, bool isCollection)
        {
            this.key = key;
            this.type = type;
            this.isCollection = isCollection;
        }
    }
}
