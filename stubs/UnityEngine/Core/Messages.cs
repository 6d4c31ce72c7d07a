// Part of the Unity engine stand-in: finds the message methods (Awake, Update, ...) by name, whatever their access.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The most derived declaration named `name`; preferredParams (0 or 1) chooses between overloads,
        // a method with the other count (0 or 1) is accepted when none matches.
        public static MethodInfo Find(Type type, string name, int preferredParams)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Cache.TryGetValue(type, out byName)) { byName = new Dictionary<string, MethodInfo>(); s_Cache[type] = byName; }
            string key = preferredParams == 0 ? name : name + "|1";
            MethodInfo found;
            if (byName.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && !Serialization.IsEngineBase(t) && found == null; t = t.BaseType)
            {
                MethodInfo other = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == preferredParams) { found = m; break; }
                    if (n <= 1 && other == null) other = m;
                }
                if (found == null) found = other;
            }
            byName[key] = found;
            return found;
        }
    }
}
