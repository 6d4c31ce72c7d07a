// Part of the Unity engine stand-in: Selectable, the base of the interactive UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        // No CanvasGroup here is ever made non-interactable, so only the control's own switch counts.
        public virtual bool IsInteractable() { return m_Interactable; }
    }
}
