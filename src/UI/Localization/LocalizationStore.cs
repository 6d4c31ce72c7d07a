/*
 * Shows a store item's localized price: Awake finds the store template for m_key, then the SKU
 * info for its IAP id, and writes fullPrice into the Text once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    public class LocalizationStore : MonoBehaviour
    {
        [SerializeField] private Text m_Text;

        public string m_key;

        private void Awake()
        {
            m_Text.text = IapManager.GetSkuInfo(StoreTemplate.Tem(m_key).IapId).fullPrice;
        }

        #region 编辑器使用

        private void Reset()
        {
            m_Text = gameObject.GetComponent<Text>();
        }
        #endregion
    }

}
