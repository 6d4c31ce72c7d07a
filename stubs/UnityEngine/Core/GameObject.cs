// Part of the Unity engine stand-in: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;       // part of a loaded prefab template: never active, not in a scene
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            AttachRaw(new Transform());
            if (Runtime.BuildingAssets > 0) m_IsAsset = true;
            else Runtime.GameObjects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which rejects a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return !m_IsAsset && ActiveChain; } }

        // activeSelf of this object and all its parents (also meaningful inside a template).
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Runtime.ActiveStateChanged(this, was);
        }

        internal void AttachRaw(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !m_IsAsset && Runtime.BuildingAssets == 0) Runtime.Behaviours.Add(mb);
        }

        // Turns the Transform into a RectTransform (UI objects), keeping the hierarchy and local values.
        internal RectTransform UseRectTransform()
        {
            Transform old = transform;
            RectTransform rt = old as RectTransform;
            if (rt != null) return rt;
            rt = new RectTransform();
            rt.m_GameObject = this;
            rt.CopyLocalFrom(old);
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (Transform child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            m_Components[0] = rt;
            return rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType == typeof(RectTransform)) return UseRectTransform();
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            // UI components live on a RectTransform (a RequireComponent(RectTransform) is met above).
            if (componentType.Namespace == "UnityEngine.UI" || componentType == typeof(Canvas) || componentType == typeof(CanvasGroup)) UseRectTransform();
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachRaw(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) Runtime.AwakeAndEnable(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type || t.FullName == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        // Depth first, only on active objects.
        public T GetComponentInChildren<T>()
        {
            List<Component> list = new List<Component>();
            if (ActiveChain) Collect(this, typeof(T), list, true);
            return list.Count > 0 ? (T)(object)list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<Component> list = new List<Component>();
            if (ActiveChain) Collect(this, typeof(T), list, false);
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        static bool Collect(GameObject go, Type type, List<Component> list, bool firstOnly)
        {
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    list.Add(c);
                    if (firstOnly) return true;
                }
            }
            foreach (Transform child in go.transform.m_Children)
                if (child.gameObject.m_ActiveSelf && Collect(child.gameObject, type, list, firstOnly)) return true;
            return false;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.ActiveChain) continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        // Calls the method on every MonoBehaviour of this object, whatever its access (most derived declaration).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                MethodInfo m = Messages.Find(mb.GetType(), methodName, value != null ? 1 : 0);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                Runtime.Call(mb, m, ps.Length == 0 ? null : new object[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only a whole name matches here, so a path such as "Parent/Child" finds nothing, unlike
        /// Unity's Find, which follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Runtime.GameObjects)
                if (!go.m_Destroyed && go.activeInHierarchy && go.name == name) return go;
            return null;
        }
    }
}
