/*
 * Key chest window. Start picks a random unowned skin from the key skin list as the best award and
 * fills the drop pool from the first 8 coin awards, or 9 when no skin is left, so nine awards
 * exist either way. Each OpenChest spends one key, draws an award, plays the item animation,
 * grants it and refreshes the buttons. On a player's first chest session the skin is guaranteed at
 * a random opening from 1 to 3. Otherwise it joins the weighted pool once more than three openings
 * have happened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UIKey : UIWindowBase
{
   public static UIKey Instance { get; private set; }
   public GameObject Root_Key;
   public Transform Root_PlayerInfo;
   public Image Im_BG;
   public Image Im_BestAward;
   public Image Im_GetBestTick;
   public Image[] Im_NowKey;
   public KeyItem[] m_Items;
   public Button Btn_VideoKey;
   public Button Btn_NoThanks;
   public Button Btn_OK;
   public RawImage RI_Chest;
   GameObject m_Chest;
   PlayerInfoItem m_Info;
   AwardConfig m_BestAward;
   private int m_OpenCount = 0;
   /// <summary>
   /// Null unless the first-session flag was unset when Start ran.
   /// </summary>
   private int? m_GetBestIndex = null;
   /// <summary>
   /// Running coin total for this window. It is sent with every "keyBox" event.
   /// </summary>
   private int m_GetTotalDiamond = 0;
   public int NowKeyCount { get; private set; }
   private List<AwardConfig> List_Award = new List<AwardConfig>();
   private string m_GetSkin = string.Empty;

   void Start()
   {
      Instance = this;
      Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
      m_Info = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
      m_Info.Init(UIShop.GotoIAPSource.None);

      //-----------------------------最优
      List<AwardConfig> tempList_Skin = new List<AwardConfig>(AwardSetting.Instance.Key_Skin);
      // The index advances only when nothing was removed, because RemoveAt shifts the next entry
      // into slot i.
      for (int i=0; i<tempList_Skin.Count;)
      {
         if (SkinManager.Instance.CheckOwnSkin(tempList_Skin[i].Skin))
         {
            tempList_Skin.RemoveAt(i);
         }else
         {
            i++;
         }
      }
      if(tempList_Skin.Count > 0)
      {
         m_BestAward = tempList_Skin[Random.Range(0, tempList_Skin.Count)];
         Im_BestAward.sprite = m_BestAward.Skin.Icon;
      }
      else
      {
         Im_BestAward.transform.parent.gameObject.SetActive(false);
      }

      //--------------------掉落物品
      int dropCount = m_BestAward != null ? 8 : 9;
      for (int i = 0; i < dropCount; i++)
      {
         List_Award.Add(AwardSetting.Instance.Key_Coin[i]);
      }

      for (int i = 0; i < m_Items.Length; i++)
      {
         // Each item receives 0.1 times its index, for example 0.3 for the fourth item.
         m_Items[i].Init(i * 0.1f);
      }
      UpdateKey(GameData.GetOwnKey(), true);

      if (PlayerPrefs.GetInt("_PlayedKeyChest_", 0) == 0)
      {
         // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3.
         m_GetBestIndex = Random.Range(1,4);
      }

      RenveVanHelper.Track("keyBox", 0, m_OpenCount, m_GetTotalDiamond, m_GetSkin);
   }

   public IEnumerator OpenChest(KeyItem item)
   {
      // The flag is set on the first opening, not in Start. Leaving without opening keeps the
      // guarantee for the next session.
      if (PlayerPrefs.GetInt("_PlayedKeyChest_") == 0) 
      {
         PlayerPrefs.SetInt("_PlayedKeyChest_",1);
         PlayerPrefs.Save();
      }
      AwardConfig award;
      m_OpenCount += 1;
      // Example: with m_GetBestIndex 2, the second opening returns the skin, and clearing
      // m_BestAward stops it being given twice.
      if (m_GetBestIndex != null && m_OpenCount == m_GetBestIndex && m_BestAward != null)
      {
         award = m_BestAward;
         m_BestAward = null;
      }
      else if (m_GetBestIndex == null && m_OpenCount > 3 && m_BestAward != null)
      {
         // From the fourth opening the skin enters the pool once and then competes by weight. Each
         // drawn award is removed, so no award repeats.
         List_Award.Add(m_BestAward);
         m_BestAward = null;
         int awardIndex = TUtility.GetRandomAwardByWeight(List_Award.ToArray());
         award = List_Award[awardIndex];
         List_Award.Remove(award);
      }
      else
      {
         int awardIndex = TUtility.GetRandomAwardByWeight(List_Award.ToArray());
         award = List_Award[awardIndex];
         List_Award.Remove(award);
      }
      // The key is spent and saved before the animation. Button state is left unchanged until
      // UpdateKey(null) runs after the award is granted.
      UpdateKey(NowKeyCount - 1, false);
      yield return StartCoroutine(item.Open(award));

      if (award.AwardType == EAwarType.Skin)
      {
         Im_GetBestTick.gameObject.SetActive(true);
      }

      switch (award.AwardType)
      {
         case EAwarType.Coin:
            // The coin value goes to GameData with the item's world position and is added to the
            // session total.
            GameData.SetCoin(award.Value, item.transform.position);
            m_GetTotalDiamond += award.Value;
            RenveVanHelper.Track("getDiamond", award.Value, 8,GameData.GetCoin());
            break;

         case EAwarType.Skin:
            SkinManager.Instance.AddSkin(ESkinLimitType.Own, award.Skin.Key,0, ESkinUnlockTypeMT.KeyChest);
            m_GetSkin = award.Skin.Key;
            break;
      }
      UpdateKey(null);
   }

   void UpdateKey(int? ownKey, bool updateBtn = true)
   {
      // Null keeps the current count and only refreshes the buttons.
      if (ownKey != null)
      {
         NowKeyCount = (int)ownKey;
         GameData.SetOwnKey((int)ownKey);
         for (int i = 0; i < Im_NowKey.Length; i++)
         {
            Im_NowKey[i].gameObject.SetActive(i < ownKey);
         }
      }
      if (updateBtn)
      {
         // Three states are possible. With awards and keys left, only the key panel shows. With
         // awards left but no keys, the video and no-thanks buttons show. With no awards left,
         // only OK shows.
         if (List_Award.Count > 0)//还有奖励，有箱子可以直接打开
         {
            if (NowKeyCount > 0)
            {
               //箱子直接打开
               Root_Key.SetActive(true);
               Btn_NoThanks.gameObject.SetActive(false);
               Btn_VideoKey.gameObject.SetActive(false);
               Btn_OK.gameObject.SetActive(false);
            }
            else
            {
               //让玩家有选择
               Root_Key.SetActive(false);
               Btn_NoThanks.gameObject.SetActive(true);
               Btn_VideoKey.gameObject.SetActive(true);
               Btn_OK.gameObject.SetActive(false);
            }

         }
         else
         {
            //没有奖励了
            Root_Key.SetActive(false);
            Btn_NoThanks.gameObject.SetActive(false);
            Btn_VideoKey.gameObject.SetActive(false);
            Btn_OK.gameObject.SetActive(true);
         }
      }
   }

   public override void Close()
   {
      base.Close();
      if (m_Chest != null)
      {
         Destroy(m_Chest);
      }
   }

   public void ButtonEvent_VideoKey()
   {
      RenveVanHelper.Track("keyBox", 1, m_OpenCount, m_GetTotalDiamond, m_GetSkin);
      AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.KeyGet, null, (success) =>
      {
         if (success)
         {
            // A successful video sets the key count to 3 rather than adding to it.
            UpdateKey(3);
            RenveVanHelper.Track("keyBox", 2, m_OpenCount, m_GetTotalDiamond, m_GetSkin);
         }
      });
      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();
   }

   public void ButtonEvent_NoThanks()
   {
      Close();
      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();
      RenveVanHelper.Track("keyBox", 3, m_OpenCount, m_GetTotalDiamond, m_GetSkin);
   }

   public void ButtonEvent_OK()
   {
      Close();
      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();
      RenveVanHelper.Track("keyBox", 4, m_OpenCount, m_GetTotalDiamond, m_GetSkin);
   }
}
