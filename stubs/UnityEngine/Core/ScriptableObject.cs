// Part of the Unity engine stand-in: ScriptableObject, data assets (CreateInstance calls Awake and OnEnable).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.SendLoaded();
            return so;
        }

        internal void SendLoaded()
        {
            Send("Awake");
            Send("OnEnable");
        }

        void Send(string name)
        {
            System.Reflection.MethodInfo m = Messages.Find(GetType(), name, 0);
            if (m != null && m.GetParameters().Length == 0) Runtime.Call(this, m, null);
        }
    }
}
