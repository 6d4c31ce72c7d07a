// Part of the Unity engine stand-in: AudioClip, a named placeholder sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
