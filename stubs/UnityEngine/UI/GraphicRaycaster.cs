// Part of the Unity engine stand-in: GraphicRaycaster, a marker that a canvas takes pointer input.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
