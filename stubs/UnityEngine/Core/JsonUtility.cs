// Part of the Unity engine stand-in: JsonUtility with Unity's field rules, done by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Public and [SerializeField] fields of serializable types only; no properties, no dictionaries, no object references.
        sealed class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in Serialization.SerializedFields(objectType))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    members.Add(f);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                p.ValueProvider = new NoNullProvider(p.ValueProvider, p.PropertyType);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    c.OnSerializingCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    c.OnDeserializedCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return c;
            }
        }

        // Unity writes no nulls: a null string is "", a null list or serializable object an empty one.
        sealed class NoNullProvider : IValueProvider
        {
            readonly IValueProvider m_Inner;
            readonly Type m_Type;
            public NoNullProvider(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }
            public void SetValue(object target, object value) { m_Inner.SetValue(target, value); }
            public object GetValue(object target)
            {
                object v = m_Inner.GetValue(target);
                if (v != null || m_Type.IsValueType) return v;
                if (m_Type == typeof(string)) return "";
                if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
                if (m_Type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(m_Type);
                return null;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, Formatting.None, s_Settings);
        }

        public static T FromJson<T>(string json)
        {
            // An empty string gives default(T) here, while Unity's FromJson throws an
            // ArgumentException for an empty document.
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonConvert.DeserializeObject<T>(json, s_Settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }
}
