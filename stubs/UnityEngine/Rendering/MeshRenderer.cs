// Part of the Unity engine stand-in: MeshRenderer.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
