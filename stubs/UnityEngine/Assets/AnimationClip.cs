// Part of the Unity engine stand-in: AnimationClip, a named placeholder that lasts `length` seconds (1 s unless data says).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
    }
}
