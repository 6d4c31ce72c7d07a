/*
 * Shows a language-specific sprite on an Image. In Start, the stored language setting picks either
 * the Chinese or the English sprite, and the Image can optionally be resized to that sprite's
 * native size. Reset fills in the Image reference in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    public class LocalizationSprite : MonoBehaviour
    {
        [System.Serializable]
        class LocalSprite
        {
            public Sprite sprite;
            public SystemLanguage systemLanguage = SystemLanguage.Chinese;
        }

        [SerializeField] private Image m_Image;
        [SerializeField] private bool m_IsSetNativeSize;
        [SerializeField] private Sprite m_EnglishSprite;
        [SerializeField] private Sprite m_ChineseSprite;


        private void Start()
        {
            // The language is read only once here, so a later language change does not swap the
            // sprite.
            m_Image.sprite = GetLocalizationSprite();
            if (m_IsSetNativeSize)
            {
                // Runs after the sprite is assigned, so the size comes from the chosen sprite.
                m_Image.SetNativeSize();
            }
        }

        private Sprite GetLocalizationSprite()
        {
            switch (TORVILOR.SettingReader.ScriptableObject.Language)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return m_ChineseSprite;
                default:
                    return m_EnglishSprite;
            }
        }

        #region 编辑器使用

        /// <summary>
        /// Called by the editor when the component is added or reset.
        /// </summary>
        private void Reset()
        {
            m_Image = GetComponent<Image>();
        }
        #endregion
    }
}
