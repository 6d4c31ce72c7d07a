// Part of the Unity engine stand-in: AudioSource, a holder of its mute switch; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] bool m_Mute;

        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
    }
}
