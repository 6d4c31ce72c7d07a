/*
 * Base class for scene behaviours. Unity's Awake, Start and OnDestroy are forwarded to virtual
 * Super methods that subclasses override. The class also provides banner helpers and an Escape key
 * hook.
 */
using DG.Tweening;
using UnityEngine;

public class PBase : MonoBehaviour
{
    protected Common.AdsPosition mAdPos = Common.AdsPosition.Bottom;

    void Awake()
    {
        SuperAwake();
    }

    // Use this for initialization
    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    #region Original
    virtual protected void SuperAwake()
    {
    }

    virtual protected void SuperStart()
    {
        // From the first frame, checks every 2 seconds and shows the banner whenever none is
        // visible.
        InvokeRepeating("OnBannerShow", 0, 2);
    }

    virtual protected void SuperDestroy()
    {
        // Kills every DOTween tween in the game, not just this object's, whenever any subclass is
        // destroyed.
        DOTween.KillAll(false);
        WJSound2D.StopAllEffect();
    }

    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            WJUtils.CallAction_Void(16, string.Empty);
        }
    }

    protected void OnBannerShow()
    {
        if (!WJUtils.IsAdsVisible())
        {
            ShowBanner();
        }
    }
    #endregion

    #region AD
    protected void ShowBanner()
    {
        Common.ShowBanner(mAdPos);
    }

    protected void HideAds()
    {
        WJUtils.HideAds();
    }

    protected void RemoveBanner()
    {
        WJUtils.RemoveAds();
    }
    #endregion
}
