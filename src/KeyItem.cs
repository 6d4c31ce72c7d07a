using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chest of the key window. A click spends a key through UIKey; each chest opens only once.
/// </summary>
public class KeyItem : MonoBehaviour
{
    public GameObject Root_Chest;
    public GameObject Root_Award;
    public Image Im_Icon;
    public Text Label_Value;
    public Animation m_Animation;

    private bool b_IsOpen;

    /// <summary>
    /// The closed chest pops in after the delay.
    /// </summary>
    public void Init(float delay)
    {
        b_IsOpen = false;
        Root_Award.SetActive(false);
        Root_Chest.SetActive(false);
        Invoke("ShowChest", delay);
    }

    void ShowChest()
    {
        Root_Chest.SetActive(true);
        Root_Chest.transform.localScale = Vector3.zero;
        Root_Chest.transform.DOScale(Vector3.one, 0.2f);
    }

    public void ButtonEvent_Open()
    {
        if (b_IsOpen || UIKey.Instance.NowKeyCount <= 0)
            return;
        b_IsOpen = true;
        UIKey.Instance.StartCoroutine(UIKey.Instance.OpenChest(this));
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    /// <summary>
    /// Plays the opening, then shows the prize in place of the chest.
    /// </summary>
    public IEnumerator Open(AwardConfig award)
    {
        m_Animation.Play();
        yield return new WaitForSeconds(m_Animation.clip.length);
        switch (award.AwardType)
        {
            case EAwarType.Coin:
                Im_Icon.sprite = award.Icon;
                Label_Value.text = "+" + award.Value;
                break;

            case EAwarType.Skin:
                Im_Icon.sprite = award.Skin.Icon;
                Label_Value.text = LocalizationSetting.Instance.GetString("2027");
                break;
        }
        Root_Chest.SetActive(false);
        Root_Award.SetActive(true);
        Common.PlaySoundEffect("Common:pickup");
    }
}
