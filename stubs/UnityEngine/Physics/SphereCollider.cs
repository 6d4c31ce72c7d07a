// Part of the Unity engine stand-in: SphereCollider (radius scaled by the largest lossyScale axis).
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        void Frame(out Vector3 worldCenter, out float worldRadius)
        {
            // The world sphere is read from the transform at every query, so a moved object counts
            // at its new place at once, whereas Unity's colliders by default follow transform
            // changes only after a physics sync.
            Transform t = transform;
            Vector3 s = t.lossyScale;
            worldCenter = t.position + t.rotation * Vector3.Scale(m_Center, s);
            worldRadius = Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override bool Contains(Vector3 point)
        {
            Vector3 c;
            float r;
            Frame(out c, out r);
            return (point - c).sqrMagnitude <= r * r;
        }

        internal override bool OverlapsSphere(Vector3 point, float radius)
        {
            Vector3 c;
            float r;
            Frame(out c, out r);
            return (point - c).sqrMagnitude <= (r + radius) * (r + radius);
        }

        internal override bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c;
            float r;
            Frame(out c, out r);
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, dir);
            float cc = oc.sqrMagnitude - r * r;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = (origin + dir * t - c).normalized;
            return true;
        }
    }
}
