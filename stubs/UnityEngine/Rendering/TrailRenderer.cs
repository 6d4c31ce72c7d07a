// Part of the Unity engine stand-in: TrailRenderer, a holder (no trail is drawn).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
