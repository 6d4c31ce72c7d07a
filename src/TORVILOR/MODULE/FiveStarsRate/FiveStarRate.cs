/*
 * Runs a rate-for-reward popup. Start hides the panel, asks IsShowRate whether to show it, scales
 * it in, wires the open button to the store page and reveals the close button only after a
 * countdown. IsShowRate reads a JSON config from WJUtils into data. It refuses once the popup has
 * been closed in this process or the reward has already been given. When the player comes back
 * from the store after at least five seconds away, the pause callbacks grant 300 coins once and
 * record this in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TORVILOR.MODULE.FiveStarsRate;
using UnityEngine;
using UnityEngine.UI;

public class FiveStarRate : MonoBehaviour
{
    private const int RewardNum = 300;
    public Image GoldImg;
    public Button close;
    public Button open;
    public Text jiangliNum;
    RewardModel data;


    const string RATE_KEY = "Is_Reviewed_Store";
    const string RATE_TIME_KEY = "FiveStartRewardTime";
    const int REWARD_TIME = 5;

    /// <summary>
    /// Set when the store page is opened. The foreground check acts only while it is set and then
    /// clears it, so one store visit leads to at most one reward check.
    /// </summary>
    bool IsClick;

    IEnumerator Start()
    {
        // The scale is saved first so the panel can tween back to it after starting at zero.
        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;
        close.transform.localScale = Vector3.zero;
        // Besides deciding visibility, this call fills data, which the countdown below reads.
        if (!IsShowRate())
        {
            Destroy(gameObject);
            yield break;
        }

        jiangliNum.text = RewardNum.ToString();
        yield return transform.DOScale(scale, 0.3f).WaitForCompletion();
        open.onClick.AddListener(() =>
        {
            if (WJUtils.IsNetworkAvailable())
            {
                if (IsShowRate())
                {
                    IsClick = true;
                    WJUtils.OpenURL("market://details?id=com.solnedor.rollingdomino.mz", false);
                }
            }
            else
            {
                WJUtils.ShowMessageBox("网络未连接");
            }
        });

        // The wait uses the countdown in seconds from the config, or 5 seconds when data is null.
        if (data != null)
            yield return new WaitForSeconds(data.buttCloseCountdown);
        else {
            yield return new WaitForSeconds(5);
        }
        // The close listener is added only after the wait, so taps before then do nothing.
        close.onClick.AddListener(() =>
    {
        transform.DOScale(0, 0.3f).OnComplete(() =>
        {
            // HasClose is static, so once closed the popup stays hidden for the rest of the
            // process, even for new instances.
            HasClose = true;
            Destroy(gameObject);
        });
    });
        close.transform.DOScale(1, 0.5f);
    }

    /// <summary>
    /// The two local checks run before the WJUtils call. Any exception while parsing or reading the
    /// config, such as a null result from FromJson, makes it return false.
    /// </summary>
    bool IsShowRate()
    {
        if (HasClose)
            return false;
        if (PlayerPrefs.GetInt(RATE_KEY, 0) == 1)
            return false;
        string dataStr = WJUtils.CallAction_Retstr((int)WJUtils.Action.GetFiveStarsRate, string.Empty);
        try
        {
            data = JsonUtility.FromJson<RewardModel>(dataStr);

            return data.ifButtShow;
        }
        catch (Exception)
        {
            return false;
        }
    }

    void OnEnterBackground()
    {
        // Saves the local time as text in the current culture's default format; TryParse reads it
        // back on return.
        PlayerPrefs.SetString(RATE_TIME_KEY, System.DateTime.Now.ToString());

        Debug.Log("OnEnterBackground===" + System.DateTime.Now.ToString());
    }

    void OnWillEnterForeground()
    {
        // Runs on every resume, but goes on only when the popup may still show and the store was
        // opened from it.
        if (!IsShowRate() || !IsClick) return;
        IsClick = false;

        string timestr = PlayerPrefs.GetString(RATE_TIME_KEY, string.Empty);

        DateTime leaveTime;

        bool res = System.DateTime.TryParse(timestr, out leaveTime);
        Debug.Log("OnWillEnterForeground===" + System.DateTime.Now.ToString());
        // If the saved time cannot be parsed, nothing happens and IsClick stays cleared.
        if (res)
        {
            // Example: leaving at 10:00:00 and returning at 10:00:07 gives 7 seconds, which is at
            // least REWARD_TIME (5), so the reward is paid. Returning at 10:00:03 gives 3 seconds
            // and only shows a message.
            double totalSecond = (System.DateTime.Now - leaveTime).TotalSeconds;

            if (totalSecond >= REWARD_TIME)
            {
                // Saved before the reward, so IsShowRate refuses from now on, across restarts too.
                PlayerPrefs.SetInt(RATE_KEY, 1);
                //奖励,
                OnFinishRate();
                Destroy(gameObject);
                Debug.Log("===> Reward 5 star rate");
            }
            else
            {
                WJUtils.ShowMessageBox("评论失败，请完成五星好评后领取！");
            }
        }

    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        { 
            OnEnterBackground(); 
        }
        else
        { 
            OnWillEnterForeground(); 
        }
    }

    void OnDestroy()
    {

    }

    void OnFinishRate()
    {
        // Adds RewardNum coins through GameData.SetCoin and passes it this object's position.
        GameData.SetCoin(RewardNum, transform.position, true);
    }

    /// <summary>
    /// Shared by all instances; this class never resets it.
    /// </summary>
    static bool HasClose = false;
}

namespace TORVILOR.MODULE.FiveStarsRate
{
    //"buttCloseCountdown": 按钮显示时间 6
    //"ifButtShow": 是否展示 true
    public class RewardModel
    {
        /// <summary>
        /// False makes IsShowRate return false, so Start destroys the popup.
        /// </summary>
        public bool ifButtShow;
        /// <summary>
        /// In seconds; Start waits this long before adding the close listener.
        /// </summary>
        public int buttCloseCountdown;
    }

}
