// Part of the Unity engine stand-in: Collision, ContactPoint and RaycastHit, the results of contacts and queries.
namespace UnityEngine
{
    public class Collision
    {
        // The player's `hit` command builds one describing the other body of the contact.
        public Collision(Collider collider, Rigidbody rigidbody, ContactPoint[] contacts)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.contacts = contacts;
        }

        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point) { this.point = point; }

        public Vector3 point { get; private set; }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public float distance { get { return m_Distance; } }
        public Collider collider { get { return m_Collider; } }
    }
}
