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
        }

        [SerializeField] float m_Duration = 1f;

        public MainModule main { get { return new MainModule(this); } }
    }
}
