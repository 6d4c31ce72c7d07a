/*
 * Drives one entry in the theme list. Init binds an index and config, then picks which overlays to
 * show from ownership in ThemeManager and from the item's position relative to the current
 * progress index. The visible overlays also serve as the item's state: the click handler selects
 * the theme only when none of the video, tick, progress or lock overlays is active. A successful
 * reward video unlocks the theme and selects it through UITheme.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeItem : MonoBehaviour
{
    public Image Im_Use;
    public Image Im_Icon;
    public Image Im_Progess;
    public Image Im_Video;
    public Image Im_Tick;
    public Image Im_Unlock;
    public Text Label_Progress;

    public int Index;
    public ThemeConfig m_Config;

    /// <summary>
    /// Write-only. Assigning true hides the progress container and the lock image. Assigning false
    /// shows the progress bar filled from CurrentProgressValue, so a value of 40 gives a fill of
    /// 0.4 and the text "40%"; the lock image is left for Init to set.
    /// </summary>
    public bool IsUnlock
    {
        set
        {
            if (value == true)
            {
                Im_Progess.transform.parent.gameObject.SetActive(false);
                Im_Unlock.gameObject.SetActive(false);
            }
            else
            {
                Im_Progess.transform.parent.gameObject.SetActive(true);
                Im_Progess.fillAmount = ThemeManager.Instance.CurrentProgressValue / 100f;
                Label_Progress.text = ThemeManager.Instance.CurrentProgressValue + "%";
            }
        }
    }

    public bool IsUse
    {
        set
        {
            Im_Use.gameObject.SetActive(value);
            Im_Tick.gameObject.SetActive(value);
        }
        get
        {
            return Im_Use.gameObject.activeSelf;
        }
    }

    public void Init(int index, ThemeConfig config)
    {
        Index = index;
        m_Config = config;
        Im_Icon.sprite = m_Config.Icon;
        IsUse = (GameData.GetThemeUse() == m_Config.Key);
        //是否已经解锁
        if ((IsUnlock = ThemeManager.Instance.CheckThemeOwn(m_Config.Key)) == false)
        {
            // An unowned item that comes before the current progress index gets a video unlock
            // button instead of the progress bar.
            if (Index < ThemeManager.Instance.CurrentProgressIndex)
            {
                Im_Video.gameObject.SetActive(true);
                Im_Progess.transform.parent.gameObject.SetActive(false);
            }
        }
        // Items past the progress index show the lock, while the item at the index keeps its
        // progress bar.
        Im_Unlock.gameObject.SetActive(Index > ThemeManager.Instance.CurrentProgressIndex);
    }

    public void ButtonEvent_Click()
    {
        if (Im_Video.gameObject.activeSelf ||
            Im_Tick.gameObject.activeSelf ||
            Im_Progess.transform.parent.gameObject.activeSelf ||
            Im_Unlock.gameObject.activeSelf)
        {
            return;
        }

        UITheme.Instance.SelectThemeItem(this);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_VideoGet()
    {
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.UIThemeGet, null, (bool success) =>
        {
            if (success)
            {
                ThemeManager.Instance.GetTheme(m_Config.Key);
                IsUnlock = true;
                Im_Video.gameObject.SetActive(false);
                UITheme.Instance.SelectThemeItem(this);

                RenveVanHelper.Track("getTheme", 1, m_Config.Key, ThemeManager.Instance.GetOwnThemeCount());
            }
        }, null, null);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
