// Part of the Unity engine stand-in: Rigidbody, moved by Physics.Simulate (no gravity, no contacts).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // Unity's default sleep threshold: mass-normalised kinetic energy.
        const float kSleepThreshold = 0.005f;

        [SerializeField] Vector3 m_Velocity;
        [SerializeField] Vector3 m_AngularVelocity;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] RigidbodyConstraints m_Constraints;
        [SerializeField] float m_MaxAngularVelocity = 7f;
        /// <summary>
        /// Only stored: with no contacts in this stub nothing reads it, whereas Unity uses it to
        /// cap the speed at which overlapping bodies are pushed apart.
        /// </summary>
        [SerializeField] float m_MaxDepenetrationVelocity = 1e+32f;
        // Forces wait for the next simulation step, as in Unity.
        Vector3 m_PendingAcceleration, m_PendingVelocityChange;
        Vector3 m_PendingAngularAcceleration, m_PendingAngularVelocityChange;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = Vector3.ClampMagnitude(value, m_MaxAngularVelocity); } }
        public float mass { get { return m_Mass; } set { m_Mass = Math.Max(value, 1e-7f); } }
        public float drag { get { return m_Drag; } set { m_Drag = Math.Max(value, 0f); } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = Math.Max(value, 0f); } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        public float maxAngularVelocity { get { return m_MaxAngularVelocity; } set { m_MaxAngularVelocity = Math.Max(value, 0f); } }
        public float maxDepenetrationVelocity { get { return m_MaxDepenetrationVelocity; } set { m_MaxDepenetrationVelocity = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: m_PendingAcceleration += force / m_Mass; break;
                case ForceMode.Acceleration: m_PendingAcceleration += force; break;
                case ForceMode.Impulse: m_PendingVelocityChange += force / m_Mass; break;
                default: m_PendingVelocityChange += force; break;
            }
        }

        // The inertia tensor is taken as the mass on every axis.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: m_PendingAngularAcceleration += torque / m_Mass; break;
                case ForceMode.Acceleration: m_PendingAngularAcceleration += torque; break;
                case ForceMode.Impulse: m_PendingAngularVelocityChange += torque / m_Mass; break;
                default: m_PendingAngularVelocityChange += torque; break;
            }
        }

        // Pushes away from the explosion, linearly weaker towards the radius (no falloff when the radius is 0).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 centre = transform.position;
            Vector3 origin = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 offset = centre - origin;
            float distance = offset.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = distance > 1e-5f ? offset / distance : Vector3.up;
            AddForce(dir * explosionForce * scale, mode);
        }

        /// <summary>
        /// Sleep here is only read off the current pending forces and speeds: a body reports
        /// sleeping the moment its energy drops below the threshold, and Step keeps moving it.
        /// Unity puts a body to sleep only after it has stayed slow for a while, and stops
        /// simulating it until something wakes it.
        /// </summary>
        public bool IsSleeping()
        {
            if (m_PendingVelocityChange != Vector3.zero || m_PendingAcceleration != Vector3.zero
                || m_PendingAngularVelocityChange != Vector3.zero || m_PendingAngularAcceleration != Vector3.zero) return false;
            return 0.5f * (m_Velocity.sqrMagnitude + m_AngularVelocity.sqrMagnitude) < kSleepThreshold;
        }

        internal void Step(float dt)
        {
            if (m_IsKinematic)
            {
                ClearPending();
                return;
            }
            m_Velocity += m_PendingAcceleration * dt + m_PendingVelocityChange;
            m_AngularVelocity += m_PendingAngularAcceleration * dt + m_PendingAngularVelocityChange;
            ClearPending();
            m_Velocity *= Math.Max(0f, 1f - m_Drag * dt);
            m_AngularVelocity *= Math.Max(0f, 1f - m_AngularDrag * dt);
            m_AngularVelocity = Vector3.ClampMagnitude(m_AngularVelocity, m_MaxAngularVelocity);
            RigidbodyConstraints c = m_Constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) m_Velocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) m_Velocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) m_Velocity.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) m_AngularVelocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) m_AngularVelocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) m_AngularVelocity.z = 0f;
            Transform t = transform;
            if (m_Velocity != Vector3.zero) t.position = t.position + m_Velocity * dt;
            float speed = m_AngularVelocity.magnitude;
            if (speed > 1e-6f) t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, m_AngularVelocity) * t.rotation;
        }

        void ClearPending()
        {
            m_PendingAcceleration = m_PendingVelocityChange = Vector3.zero;
            m_PendingAngularAcceleration = m_PendingAngularVelocityChange = Vector3.zero;
        }
    }
}
