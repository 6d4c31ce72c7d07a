// Part of the Unity engine stand-in: Unity's rules for which fields are serialized (used by JsonUtility, Instantiate and Resources).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        public static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        public static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType);
        }

        public static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (IsList(t)) return IsElementType(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (IsEngineType(t)) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsElementType(Type e) { return !e.IsArray && !IsList(e) && IsSerializableType(e); }

        public static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        // The serialized fields of a type, base class fields first (private ones of base classes included).
        public static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType) chain.Push(t);
            while (chain.Count > 0)
                foreach (FieldInfo f in chain.Pop().GetFields(Declared))
                    if (IsSerializedField(f)) list.Add(f);
            s_Fields[type] = list;
            return list;
        }

        // Every instance field declared below the engine base classes (for copying engine-type objects).
        public static List<FieldInfo> AllFields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsStatic && !f.IsLiteral) list.Add(f);
            return list;
        }

        // A field of the type by name, public or [SerializeField], walking up the base classes.
        public static FieldInfo FindSerializedField(Type type, string name)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Declared);
                if (f != null && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return f;
            }
            return null;
        }
    }
}
