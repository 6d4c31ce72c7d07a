// Part of the Unity engine stand-in: Camera, a perspective projection from its transform onto the screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        /// <summary>
        /// Aspect comes from the whole screen, so the camera is taken to fill it, whereas Unity's
        /// Camera.aspect is a public per-camera value, by default from the camera's own pixel rect.
        /// </summary>
        static float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // x, y in pixels from the bottom left; z the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            float depth = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float nx = local.x / (depth * tan * aspect);
            float ny = local.y / (depth * tan);
            return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float tan = (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = position.z;
            Vector3 local = new Vector3((position.x * 2f - 1f) * z * tan * aspect, (position.y * 2f - 1f) * z * tan, z);
            return transform.position + transform.rotation * local;
        }
    }
}
