// Stand-in for the Unity engine's script attributes (not Unity's code): SerializeField marks a private field the
// loaders fill and Instantiate copies; RequireComponent makes AddComponent add the required component first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
}
