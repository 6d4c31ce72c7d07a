// Part of the Unity engine stand-in: Collision, ContactPoint and RaycastHit, the results of contacts and queries.
namespace UnityEngine
{
    public class Collision
    {
        Collider m_Collider;
        Rigidbody m_Rigidbody;
        ContactPoint[] m_Contacts;
        Vector3 m_RelativeVelocity;

        // The player's `hit` command builds one describing the other body of the contact.
        public Collision(Collider collider, Rigidbody rigidbody, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            m_Collider = collider;
            m_Rigidbody = rigidbody;
            m_Contacts = contacts ?? new ContactPoint[0];
            m_RelativeVelocity = relativeVelocity;
        }

        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Rigidbody; } }
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null; } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
        public int contactCount { get { return m_Contacts.Length; } }
        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint GetContact(int index) { return m_Contacts[index]; }
    }

    public struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        Collider m_ThisCollider;
        Collider m_OtherCollider;

        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            m_Point = point;
            m_Normal = normal;
            m_ThisCollider = thisCollider;
            m_OtherCollider = otherCollider;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public Collider thisCollider { get { return m_ThisCollider; } }
        public Collider otherCollider { get { return m_OtherCollider; } }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
    }
}
