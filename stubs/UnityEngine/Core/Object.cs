// Part of the Unity engine stand-in: the base of every engine object, with Unity's "fake null", Instantiate and Destroy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? ""; }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        // Unity's comparison: a destroyed object equals null, two live objects compare by identity.
        static bool CompareBaseObjects(Object x, Object y)
        {
            bool xRef = (object)x == null, yRef = (object)y == null;
            if (xRef && yRef) return true;
            if (yRef) return x.m_Destroyed;
            if (xRef) return y.m_Destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Runtime.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            // This stub also sets the flag on a child GameObject, and it gives no warning; Unity
            // warns that DontDestroyOnLoad only works for root GameObjects or components on root
            // GameObjects.
            if (!IsNull(go)) go.m_DontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent); }

        // Components of type T on active GameObjects of the loaded scenes (prefab templates are not in a scene).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Runtime.GameObjects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                // Only components are gathered, so FindObjectsOfType<GameObject>() returns an
                // empty array here, while Unity returns the active GameObjects.
                foreach (Component c in go.m_Components)
                    if (c is T) result.Add(c as T);
            }
            return result.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }
}
