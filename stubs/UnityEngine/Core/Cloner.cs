// Part of the Unity engine stand-in: Instantiate, a deep copy of a GameObject tree with references remapped into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).gameObject;
            // Any other Object, such as a ScriptableObject, throws here, unlike Unity's
            // Instantiate, which copies it too.
            if ((object)src == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(src, map, pairs);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
                CopyFields(p.Key, p.Value, map);

            if (parent != null) clone.transform.SetParentRaw(parent);
            if (clone.activeInHierarchy) Runtime.Activate(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            if (src.transform is RectTransform) go.UseRectTransform();
            go.transform.CopyLocalFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                Component from = src.m_Components[i];
                Component to = (Component)Activator.CreateInstance(from.GetType(), true);
                Behaviour fb = from as Behaviour;
                if (fb != null) ((Behaviour)to).m_Enabled = fb.m_Enabled;
                go.AttachRaw(to);
                map[from] = to;
                pairs.Add(new KeyValuePair<Component, Component>(from, to));
            }
            foreach (Transform child in src.transform.m_Children)
                CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
            return go;
        }

        // Engine types: every instance field; the game's types: the serialized fields only.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialization.AllFields(from.GetType()))
            {
                if (!Serialization.IsEngineType(f.DeclaringType) && !Serialization.IsSerializedField(f)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            Object o = v as Object;
            if ((object)o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            UnityEventBase ev = v as UnityEventBase;
            if (ev != null)
            {
                return ev.CloneRemapped(x =>
                {
                    object mapped;
                    return (object)x != null && map.TryGetValue(x, out mapped) ? (Object)mapped : x;
                });
            }
            if (v is Delegate) return v;
            if (t.IsValueType)
            {
                if (IsPlain(t)) return v;
                object box = v;   // already a boxed copy
                CopyFields(v, box, map);
                return box;
            }
            object done;
            // A plain object reached twice becomes one shared copy here, while Unity's default
            // serialization gives each field its own copy unless the field is marked
            // SerializeReference.
            if (map.TryGetValue(v, out done)) return done;
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
                return na;
            }
            if (Serialization.IsList(t))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return v;
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }

        static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();

        // A struct of numbers only (Vector3, Color, ...): copied as it is.
        static bool IsPlain(Type t)
        {
            bool plain;
            if (s_Plain.TryGetValue(t, out plain)) return plain;
            plain = true;
            foreach (FieldInfo f in Serialization.AllFields(t))
                if (!(f.FieldType.IsPrimitive || f.FieldType.IsEnum || (f.FieldType.IsValueType && f.FieldType != t && IsPlain(f.FieldType)))) plain = false;
            s_Plain[t] = plain;
            return plain;
        }
    }
}
