/*
 * Runs a paged consent dialog for analytics and ads. Open pauses game time, loads the stored
 * consent flags into pending fields, hides banner ads and shows the requested page. The buttons
 * and toggles edit only those pending fields. Because Close is overridden to do nothing, the
 * window closes only through CloseTrue, which saves the choices, sends tracking, restores time
 * scale and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGDPR : UIWindowBase
{
   public GameObject Background;
   public GameObject[] Root_Page;
   public GameObject[] Btn_Switch_Analytics;
   public GameObject[] Btn_Switch_Ads;
   public Toggle Toggle_Analytics;
   public Toggle Toggle_Ads;
   public GameObject[] URL_ios;
   public GameObject[] URL_google; 
   /// <summary>
   /// Pending consent choices. They stay unsaved until CloseTrue writes them to GameData.
   /// </summary>
   bool _bAllowAnalytics;
   bool _bAllowAds;
   int m_StartPage;

   /// <summary>
   /// Where the window is opened from; each stands for the page it starts on.
   /// </summary>
   public enum eSource
   {
      /// <summary>
      /// The value 2 matches the page index that ShowPage treats as the settings page with the two
      /// toggles.
      /// </summary>
      Setting = 2,
   }

   public void Open(eSource source)
   {
      Open((int)source);
   }

   public void Open(int page)
   {
      Time.timeScale = 0.0f;
      m_StartPage = page;
      _bAllowAnalytics = GameData.GetGDPR_Analytics();
      _bAllowAds = GameData.GetGDPR_ADS();
      if(GameManager.Instance != null)
         GameManager.Instance.HideBannerAds();
      // The store links are switched the same way on every open: all iOS links hidden and all
      // Google links shown.
      foreach (var o in URL_ios)
      {
         o.SetActive(false);
      }
      foreach (var o in URL_google)
      {
         o.SetActive(true);
      }
      Background.SetActive(true);
      ShowPage(m_StartPage);
   }

   void TrackGDPR()
   {
      // The four branches cover every combination, and the code equals ads*2 + analytics. For
      // example, ads on with analytics off sends 2.
      if (!_bAllowAds && !_bAllowAnalytics)
      {
         RenveVanHelper.Track("gdpr", 0);
         EventTrackingHelper.TrackEvent("GDPR Not Accept ");
      }
      else if (!_bAllowAds && _bAllowAnalytics)
      {
         RenveVanHelper.Track("gdpr",1);
         EventTrackingHelper.TrackEvent("GDPR Accept Analytics");
      }
      else if (_bAllowAds && !_bAllowAnalytics)
      {
         RenveVanHelper.Track("gdpr", 2);
         EventTrackingHelper.TrackEvent("GDPR Accept Advertising");
      }
      else if (_bAllowAds && _bAllowAnalytics)
      {
         RenveVanHelper.Track("gdpr", 3);
         EventTrackingHelper.TrackEvent("GDPR Accept ALL");
      }
   }

   public override void Close() {}

   void CloseTrue()
   {
      base.Close();
      // Tracking is sent before saving when analytics was already allowed, or after saving when it
      // has just been turned on. If analytics stays off, nothing is tracked.
      bool lastAnalytics = GameData.GetGDPR_Analytics();
      if (lastAnalytics == true)
      {
         TrackGDPR();
      }
      GameData.SetGDPR_ADS(_bAllowAds);
      GameData.SetGDPR_Analytics(_bAllowAnalytics);
      if (lastAnalytics == false && _bAllowAnalytics == true)
      {
         TrackGDPR();
      }
      GameData.InitGDPRState();
      if (GameManager.Instance != null)
         GameManager.Instance.ShowBannerAds();
      Time.timeScale = 1.0f;
      UIManager.Instance.CloseAllWindow();
      UIManager.Instance.GDPRTipsCheckShow();
      UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu, null);
   }

   void ShowPage(int index)
   {
      // Exactly one page root is active. An index outside the array hides them all.
      for (int i = 0; i < Root_Page.Length; i++)
      {
         Root_Page[i].SetActive(i == index);
      }

      //显示在设置界面
      if (index == 2)
      {
         Toggle_Analytics.isOn = _bAllowAnalytics;
         Toggle_Ads.isOn = _bAllowAds;
         // Calling the handlers directly keeps the switch visuals and pending fields matched to
         // the toggle states.
         OnToggle_Analytics(Toggle_Analytics.isOn);
         OnToggle_Ads(Toggle_Ads.isOn);
      }
   }

   public void ButtonEvent_Accept(int page)
   {
      switch (page)
      {
         case 0:
            OnToggle_Analytics(true);
            OnToggle_Ads(true);
            CloseTrue();
            break;

         case 1:
            OnToggle_Analytics(true);
            OnToggle_Ads(true);
            CloseTrue();
            break;

         case 2:
            // This reads the toggles rather than the pending fields. If either is off, the user is
            // shown page 3 before the window can close.
            if (Toggle_Analytics.isOn == false || Toggle_Ads.isOn == false)
            {
               ShowPage(3);
            }
            else
            {
               CloseTrue();
            }
            break;

         case 3:
            ShowPage(2);
            break;
      }
   }
   public void ButtonEvent_Next(int page)
   {
      switch (page)
      {
         case 0:
            ShowPage(1);
            break;

         case 1:
            ShowPage(2);
            break;

         // On the settings page, Next goes back to page 1. On page 3 it closes with the current
         // partial choices.
         case 2:
            ShowPage(1);
            break;

         case 3:
            CloseTrue();
            break;
      }
   }

   public void OnToggle_Analytics(bool on)
   {
      // Each array needs at least two entries: element 0 shows when the choice is off and element
      // 1 when it is on.
      Btn_Switch_Analytics[0].SetActive(!on);
      Btn_Switch_Analytics[1].SetActive(on);
      _bAllowAnalytics = on;
   }

   public void OnToggle_Ads(bool on)
   {
      Btn_Switch_Ads[0].SetActive(!on);
      Btn_Switch_Ads[1].SetActive(on);
      _bAllowAds = on;
   }

   public void ButtonEvent_URL(Text text)
   {
      Application.OpenURL(text.text);
   }

   void OnApplicationFocus(bool focus)
   {
      // This tracks code 4 whenever the application loses focus, whether or not the window is
      // open.
      if (!focus)//正在关掉app
      {
         RenveVanHelper.Track("gdpr", 4);
         EventTrackingHelper.TrackEvent("GDPR Close Game");
      }
   }

}
