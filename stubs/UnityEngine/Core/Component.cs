// Part of the Unity engine stand-in: Component, the base of everything attached to a GameObject.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

        internal override string GetName() { return m_GameObject == null ? base.GetName() : m_GameObject.name; }
        internal override void SetName(string value) { if (m_GameObject == null) base.SetName(value); else m_GameObject.name = value; }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }


        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
    }
}
