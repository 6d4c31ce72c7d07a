// Part of the Unity engine stand-in: Space (world or self) for Transform.Rotate and friends.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
