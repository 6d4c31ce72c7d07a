// Part of the Unity engine stand-in: Animation (legacy), which plays clips by name for their length; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Animation;
        [SerializeField] List<AnimationClip> m_Animations = new List<AnimationClip>();
        [SerializeField] bool m_PlayAutomatically = true;
        AnimationClip m_Playing;
        float m_PlayStart;

        // The default clip.
        public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; } }
        public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

        public bool isPlaying
        {
            get { return m_Playing != null && isActiveAndEnabled && Time.time < m_PlayStart + m_Playing.length; }
        }


        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in m_Animations)
                if (c != null && c.name == name) return c;
            return m_Animation != null && m_Animation.name == name ? m_Animation : null;
        }

        public bool Play() { return Start(m_Animation); }

        // False when no clip has that name.
        public bool Play(string animation) { return Start(GetClip(animation)); }

        public void Stop() { m_Playing = null; }

        public void Sample() { }

        bool Start(AnimationClip c)
        {
            if (c == null || !isActiveAndEnabled) return false;
            m_Playing = c;
            m_PlayStart = Time.time;
            return true;
        }
    }
}
