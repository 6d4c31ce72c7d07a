/*
 * Writes a localization config's text into a Text on Awake, which also runs in edit mode. The
 * assignment relies on the config converting implicitly to a string. A context-menu action repeats
 * the write on demand.
 */
namespace UI.Localization
{
    using UnityEngine;
    using UnityEngine.UI;

    [ExecuteInEditMode]
    public class LocalizationText : MonoBehaviour
    {
        public Text m_Text;
        public LocalizatoinConfig m_Localization;

        private void Awake()
        {
            RefreshText();
        }

        private void RefreshText()
        {
            // Both references must be set; otherwise the Text keeps its current value.
            if (m_Localization != null &&
                m_Text != null)
            {
                m_Text.text = m_Localization;
            }
        }

        private void Reset()
        {

        }

        [ContextMenu("Set Config To Text")]
        private void SetConfigToText()
        {
            if (m_Localization != null)
            {
                m_Text.text = m_Localization;
            }
        }
    }
}
