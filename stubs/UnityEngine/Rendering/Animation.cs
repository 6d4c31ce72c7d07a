// Part of the Unity engine stand-in: Animation (legacy), which plays clips by name for their length; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Animation;
        [SerializeField] List<AnimationClip> m_Animations = new List<AnimationClip>();

        // The default clip.
        public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; } }

        public bool Play() { return CanPlay(m_Animation); }

        // False when no clip has that name.
        public bool Play(string animation)
        {
            foreach (AnimationClip c in m_Animations)
                if (c != null && c.name == animation) return CanPlay(c);
            return CanPlay(m_Animation != null && m_Animation.name == animation ? m_Animation : null);
        }

        public void Stop() { }

        public void Sample() { }

        bool CanPlay(AnimationClip c) { return c != null && isActiveAndEnabled; }
    }
}
