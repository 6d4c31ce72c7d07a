/*
 * In-level HUD that subscribes to level start and over events in Open and unsubscribes in Close.
 * Play time accumulates only between a level start and its end, and pauses while a reward ad runs.
 * Every way of leaving a level sends a "levelEnd" event with an outcome code: 1 or 0 for success
 * or failure, 2 for replay, 3 for skip and 4 for return. The window then either starts a level or
 * switches windows.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGamePlay : UIWindowBase {
   public Transform Root_PlayerInfo;
   public Button Btn_Skip;
   public Button Btn_Replay;
   public Text Label_Title;
   public Image[] Im_Key;
   public Image[] Im_LevelIndex;
   public GameObject Root_Key;
   public GameObject Root_LevelIndex;
   public Sprite[] Sp_LevelIndex;
   public static UIGamePlay Instance { get; private set; }

   float m_PlayTime = 0;
   /// <summary>
   /// Set by OnLevelStart. Cleared on level over, replay, skip and the level jump, so the next
   /// start event runs again and resets the timer.
   /// </summary>
   bool b_IsLevelInit = false;

   bool b_IsPlayAds = false;


   protected override void Awake()
   {
      base.Awake();
      Instance = this;
      UIMainMenu.IsShowLogo = false;
   }

   public void Open(bool doStartInit = false)
   {
      var item = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
      item.Init(UIShop.GotoIAPSource.None);

      Btn_Skip.gameObject.SetActive(false);

      GameManager.Instance.OnLevelStart += OnLevelStart;
      GameManager.Instance.OnLevelOver += OnLevelOver;
      if(doStartInit)
      {
         GameManager.Instance.DoStartInit();
      }
      // After five seconds the skip button appears only when the stored level index is at least 5.
      Invoke("ShowSkip", 5f);

   }

   public override void Close()
   {
      base.Close();
      GameManager.Instance.OnLevelStart -= OnLevelStart;
      GameManager.Instance.OnLevelOver -= OnLevelOver;
   }

   void ShowSkip()
   {
      Btn_Skip.gameObject.SetActive(GameData.GetLevelIndex() >= 5);
   }

   public void ActiveReplayButton(bool active)
   {
      Btn_Replay.gameObject.SetActive(active);
   }

   void Update()
   {
      if(!b_IsLevelInit || b_IsPlayAds) return;
      m_PlayTime += Time.deltaTime;
   }

   void OnLevelStart(GameObject levelObject)
   {
      // Repeat start events are ignored until one of the paths above clears the flag.
      if(b_IsLevelInit) return;

      b_IsLevelInit = true;
      m_PlayTime = 0;
      ActiveReplayButton(false);

      Root_LevelIndex.SetActive(false);
      Root_Key.SetActive(true);
      // One key icon shows per owned key. For example, 2 keys show icons 0 and 1.
      for(int i=0;i<Im_Key.Length;i++)
      {
         Im_Key[i].gameObject.SetActive(i < GameData.GetOwnKey());
      }
      // The title uses a one-based level number, so level Index 0 displays as 1.
      Label_Title.text = LocalizationSetting.Instance.GetString("2001") + " " + (GameManager.Instance.m_CurrentLevel.Index+1);

      GameData.AddMTBackgroundPlay(false);

      LevelDataManager.Instance.AddPlayTimes(GameManager.Instance.m_CurrentLevel.Index);

   }

   public static void SetCurrentLevelIndexToData()
   {

        LevelDataManager.Instance.SetLevelClear(GameManager.Instance.m_CurrentLevel.Index);

      // On the last level the stored index becomes levels.Length, one past the end, and last-play
      // resets to 0. For example, with 10 levels, Index 9 stores 10 and 0. Index 3 stores level
      // 4's Index and 4.
      if(GameManager.Instance.m_CurrentLevel.Index >= LevelSetting.Instance.levels.Length-1)
      {
         GameData.SetLevelIndex(LevelSetting.Instance.levels.Length);
         GameData.SetLevelLastPlay(0);
      }
      else
      {
         GameData.SetLevelIndex(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index+1).Index);
         GameData.SetLevelLastPlay(GameManager.Instance.m_CurrentLevel.Index + 1);
      }
   }

   //是否过关
   void OnLevelOver(bool success)
   {
      b_IsLevelInit = false;
      if (success)
      {
         GameData.AddTotalPlayTimes();

         SetCurrentLevelIndexToData();

      }

      UIManager.Instance.CloseAllWindow();
      UIManager.Instance.OpenWindow<UIGameOver>(EUIName.GameOver, (UIGameOver win) => { win.Open(success); });

      // Arguments: play time, outcome, a ratio of 1.0 on success or the push-down ratio on
      // failure, play and first-clear counts, the diamonds earned only on success, and 1 only when
      // the level succeeded with a key collected.
      RenveVanHelper.Track("levelEnd", m_PlayTime, success ? 1 : 0, success ? 1.0f : GameManager.Instance.GetPushDownRatio(),
         LevelDataManager.Instance.GetTotalTimes(GameManager.Instance.m_CurrentLevel.Index),
         LevelDataManager.Instance.GetFirstClearTimes(GameManager.Instance.m_CurrentLevel.Index), 
         success ? GameManager.Instance.CurrentDiamond : 0, success && GameManager.Instance.CurrentKey>0?1:0);
   }

   //按下返回按钮
   public void ButtonEvent_Return()
   {

      RenveVanHelper.Track("levelEnd", m_PlayTime, 4, GameManager.Instance.GetPushDownRatio(),
          LevelDataManager.Instance.GetTotalTimes(GameManager.Instance.m_CurrentLevel.Index),
          LevelDataManager.Instance.GetFirstClearTimes(GameManager.Instance.m_CurrentLevel.Index), 0, 0);
      
      // The current level is restarted before the main menu opens, and an interstitial of type
      // InGameReturn is then requested.
      GameManager.Instance.StartLevel(GameManager.Instance.m_CurrentLevel, false);

      UIManager.Instance.CloseAllWindow();

      UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu, null);

      AdsManager.ShowInsertAds(AdsManager.EInserType.InGameReturn, null, null);

      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();
   }

   //按下重玩按钮
   public void ButtonEvent_Replay()
   {
      // Clearing the flag first lets the start event raised by StartLevel reset the timer and HUD.
      b_IsLevelInit = false;

      RenveVanHelper.Track("levelEnd", m_PlayTime, 2, GameManager.Instance.GetPushDownRatio(),
          LevelDataManager.Instance.GetTotalTimes(GameManager.Instance.m_CurrentLevel.Index),
          LevelDataManager.Instance.GetFirstClearTimes(GameManager.Instance.m_CurrentLevel.Index), 0, 0);

      AdsManager.ShowInsertAds(AdsManager.EInserType.GameReplay, null, null);

      GameManager.Instance.StartLevel(GameManager.Instance.m_CurrentLevel, false);

      RenveVanHelper.Track("levelStart", 4, GameData.GetSkinUse(), SkinManager.Instance.CheckUseSkinIsLimited() ? 0 : 1, GameData.GetThemeUse());
      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();
   }

   public void ButtonEvent_Skip()
   {
      Common.PlaySoundEffect("Common:button");
      TUtility.Vibrate();

      // The first callback runs when the ad begins and freezes both game time and the play timer.
      // The second always restores them, and only a successful ad records the level as cleared and
      // starts the next one.
      AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.InGameSkip, ()=> {
         b_IsPlayAds = true;
         Time.timeScale = 0;
      }, (success)=> {
         Time.timeScale = 1;

         b_IsPlayAds = false;

         if (success)
         {
            b_IsLevelInit = false;

            SetCurrentLevelIndexToData();

            RenveVanHelper.Track("levelEnd", m_PlayTime, 3, GameManager.Instance.GetPushDownRatio(),
               LevelDataManager.Instance.GetTotalTimes(GameManager.Instance.m_CurrentLevel.Index),
               LevelDataManager.Instance.GetFirstClearTimes(GameManager.Instance.m_CurrentLevel.Index), 0, 0);

            GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu, null);
         }
      });
   }

   public void ButtonEvent_GM_LEVEL()
   {
      b_IsLevelInit = false;
      // Starts the next level without recording progress or sending tracking.
      GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
   }

}
