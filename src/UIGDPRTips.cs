/*
 * Notice window that closes itself after five seconds. Clicking it swaps every window for the
 * consent dialog on page 0. Closing asks an open main menu to recheck its warning.
 */
using UnityEngine.UI;

public class UIGDPRTips : UIWindowBase
{
    void Start()
    {
        Invoke("Close", 5);
    }

    public void ButtonEvent_Click()
    {
      UIManager.Instance.CloseAllWindow();
      UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR,(win) => { win.Open(0); });
    }

    public override void Close()
    {
        base.Close();
        UIMainMenu mainMenu = UIManager.Instance.GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
        if (mainMenu != null)
            mainMenu.CheckGDPRWarning();
    }
}
