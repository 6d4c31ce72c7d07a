// Part of the Unity engine stand-in: TrailRenderer, a holder (no trail is drawn).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        [SerializeField] float m_Time = 5f;
        [SerializeField] bool m_Emitting = true;

        public float time { get { return m_Time; } set { m_Time = value; } }
        public bool emitting { get { return m_Emitting; } set { m_Emitting = value; } }

        public void Clear() { }
    }
}
