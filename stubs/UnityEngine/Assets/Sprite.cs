// Part of the Unity engine stand-in: Sprite, a named placeholder image.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
    }
}
