// Part of the Unity engine stand-in: AudioSource, a holder of its clip and mute switch; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Mute;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        bool m_Playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool isPlaying { get { return m_Playing && isActiveAndEnabled; } }

        public void Play() { m_Playing = m_Clip != null; }
        public void Stop() { m_Playing = false; }
    }
}
