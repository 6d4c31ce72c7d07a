/*
 * Offline warning that hides cross ads while open, polls reachability every frame, and closes,
 * restoring the ads, once a network is available.
 */
using UnityEngine;

public class UINetWarning : UIWindowBase
{
    private void Start()
    {
        UIManager.CancleCrossAds();
    }

    private void Update()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Close();
        }
    }

    public override void Close()
    {
        base.Close();
        UIManager.ShowCrossAds();
    }
}
