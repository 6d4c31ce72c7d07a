using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin counter shown at the top of the windows. It follows GameData.OnCoinUpdate until it is
/// destroyed; coins added from a screen position fly to the counter first.
/// </summary>
public class PlayerInfoItem : MonoBehaviour
{
    public Text Label_Coin;
    public Image Im_Coin;
    public Button Btn_Add;
    public CoinAnimation Obj_Coin;

    /// <summary>
    /// How many coins fly in for one update.
    /// </summary>
    public int m_FlyCoinCount = 5;

    private UIShop.GotoIAPSource m_IAPSource = UIShop.GotoIAPSource.None;
    private int m_FlyingCount = 0;
    private int m_Coin;

    /// <summary>
    /// None hides the add button; any other source opens the shop with that source.
    /// </summary>
    public void Init(UIShop.GotoIAPSource source)
    {
        m_IAPSource = source;
        Btn_Add.gameObject.SetActive(source != UIShop.GotoIAPSource.None);
        Obj_Coin.gameObject.SetActive(false);
        m_Coin = GameData.GetCoin();
        Label_Coin.text = m_Coin.ToString();
        GameData.OnCoinUpdate -= OnCoinUpdate;
        GameData.OnCoinUpdate += OnCoinUpdate;
    }

    void OnDestroy()
    {
        GameData.OnCoinUpdate -= OnCoinUpdate;
    }

    void OnCoinUpdate(int coin, Vector3? startPos)
    {
        m_Coin = coin;
        // Without a start position, or while the counter is hidden, the new value shows at once.
        if (startPos == null || !gameObject.activeInHierarchy)
        {
            if (m_FlyingCount == 0)
            {
                Label_Coin.text = m_Coin.ToString();
            }
            return;
        }

        Common.PlaySoundEffect("Common:coins");
        Vector3 startLocal = transform.InverseTransformPoint(startPos.Value);
        Vector3 endLocal = transform.InverseTransformPoint(Im_Coin.transform.position);
        for (int i = 0; i < m_FlyCoinCount; i++)
        {
            CoinAnimation flyCoin = Instantiate(Obj_Coin, transform);
            flyCoin.gameObject.SetActive(true);
            m_FlyingCount++;
            flyCoin.Play(startLocal, endLocal, OnCoinArrive);
        }
    }

    /// <summary>
    /// The label takes the latest value when the last flying coin arrives.
    /// </summary>
    void OnCoinArrive()
    {
        m_FlyingCount--;
        if (m_FlyingCount <= 0)
        {
            m_FlyingCount = 0;
            Label_Coin.text = m_Coin.ToString();
        }
    }

    public void ButtonEvent_Add()
    {
        UIShop.GotoIAPSource source = m_IAPSource;
        // The window holding this counter must not reopen anything when it closes; the shop's
        // close leads to the main menu instead.
        GetComponentInParent<UIWindowBase>().OnCloseOpen = null;
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIShop>(EUIName.Shop, (UIShop win) =>
        {
            win.Open(source);
            win.OnCloseOpen = () =>
            {
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
