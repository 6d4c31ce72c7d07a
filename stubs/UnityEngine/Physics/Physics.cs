// Part of the Unity engine stand-in: Physics, the rigidbody step and the ray and sphere queries (no contact detection).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        // One fixed step: every Rigidbody on an active object moves and turns by its velocities.
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb != null && rb.gameObject.activeInHierarchy) rb.Step(step);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in QueryColliders(layerMask))
            {
                float distance;
                Vector3 normal;
                if (c.Contains(origin) || !c.RaycastShape(origin, dir, out distance, out normal)) continue;
                if (distance > maxDistance || (found && distance >= hitInfo.m_Distance)) continue;
                found = true;
                hitInfo.m_Distance = distance;
                hitInfo.m_Point = origin + dir * distance;
                hitInfo.m_Normal = normal;
                hitInfo.m_Collider = c;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in QueryColliders(layerMask))
            {
                if (c.OverlapsSphere(position, radius)) result.Add(c);
            }
            return result.ToArray();
        }

        static IEnumerable<Collider> QueryColliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // Trigger colliders are left out (the project's queriesHitTriggers setting is off).
                if (c == null || c.isTrigger || !c.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                yield return c;
            }
        }
    }
}
