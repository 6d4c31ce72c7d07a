// Part of the Unity engine stand-in: Collider, the base of the box and sphere shapes that queries test.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        // The Rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // Nearest entry of the ray into the shape; false when it misses or starts inside.
        internal abstract bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal);
        internal abstract bool Contains(Vector3 point);
        internal abstract bool OverlapsSphere(Vector3 point, float radius);
    }
}
