// Part of the Unity engine stand-in: ParticleSystem, a holder of its main module's duration; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
        }

        [SerializeField] float m_Duration = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool m_Stopped;

        public MainModule main { get { return new MainModule(this); } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get { return !m_Stopped && gameObject.activeInHierarchy; } }

        public void Play() { m_Stopped = false; }
        public void Stop() { m_Stopped = true; }
    }
}
