// Part of the Unity engine stand-in: BoxCollider, a box in its transform's frame (position, rotation, lossyScale).
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        void Frame(out Vector3 worldCenter, out Quaternion rotation, out Vector3 half)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            rotation = t.rotation;
            worldCenter = t.position + rotation * Vector3.Scale(m_Center, scale);
            half = new Vector3(Math.Abs(m_Size.x * scale.x), Math.Abs(m_Size.y * scale.y), Math.Abs(m_Size.z * scale.z)) * 0.5f;
        }

        internal override bool Contains(Vector3 point)
        {
            Vector3 c, h;
            Quaternion r;
            Frame(out c, out r, out h);
            Vector3 p = Quaternion.Inverse(r) * (point - c);
            return Math.Abs(p.x) <= h.x && Math.Abs(p.y) <= h.y && Math.Abs(p.z) <= h.z;
        }

        internal override bool OverlapsSphere(Vector3 point, float radius)
        {
            Vector3 c, h;
            Quaternion r;
            Frame(out c, out r, out h);
            Vector3 p = Quaternion.Inverse(r) * (point - c);
            Vector3 q = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
            return (p - q).sqrMagnitude <= radius * radius;
        }

        internal override bool RaycastShape(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c, h;
            Quaternion r;
            Frame(out c, out r, out h);
            Quaternion inv = Quaternion.Inverse(r);
            Vector3 o = inv * (origin - c);
            Vector3 d = inv * dir;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h[i] || o[i] > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            if (axis < 0 || tNear < 0f) return false;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            distance = tNear;
            normal = r * n;
            return true;
        }
    }
}
