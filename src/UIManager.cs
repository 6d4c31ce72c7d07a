/*
 * Persistent singleton that owns the UI canvas. It instantiates window prefabs from Resources
 * under m_RootWindow and keeps the open windows in List_Window in opening order. Windows leave
 * that list through RemoveWindow, which UIWindowBase.Close calls. The list order drives window
 * depth, top-window checks and name lookups. Scene loads choose the first window, and the GDPR
 * consent state decides between the consent dialog and the main menu. The class also runs the
 * cross-promo display and the share action.
 */
using DG.Tweening;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UI.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later copies destroy themselves.
    /// </summary>
    public static UIManager Instance { get; private set; }

    public bool IsPad { get; private set; }

    public Canvas m_Canvas;
    public Camera m_Camera;
    public RectTransform m_CanvasRect;
    public RectTransform m_RootWindow;
    public RectTransform m_CrossPromoView;
    public GameObject Root_FPS, Root_XHead;
    public AudioSource m_AudioScource;

    [Header("Properties")]
    public UGUIEvent m_EventTrigger;

    /// <summary>
    /// Newest window last. Each window's GameObject name equals its EUIName, which is what the
    /// name-based lookups rely on.
    /// </summary>
    private List<UIWindowBase> List_Window = new List<UIWindowBase>();
    private int m_ScreenWidth;
    private int m_ScreenHeigh;
    public const int IPHONEX_OFFSET = -107;

    private void Awake()
    {
        // Returning early keeps a duplicate from subscribing to sceneLoaded a second time.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
        Instance = this;
        Vector2 offset = Vector2.zero;


        // Pixel diagonal divided by dpi gives inches. For example, 2048x1536 at 264 dpi is 2560 /
        // 264, about 9.7 inches, so the device counts as a pad. A dpi of 0 makes the result
        // infinite, which also sets IsPad.
        float diagonalInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        if (diagonalInches >= 7)
        {
            IsPad = true;
        }
        else
        {
            IsPad = false;
        }

        offset = Vector2.zero;

        // A zero offsetMax makes the root window's top-right edge sit exactly on its anchors.
        m_RootWindow.offsetMax = offset;

        Root_FPS.SetActive(GameSetting.ShowFPS);

        m_AudioScource.mute = WJSound2D.MuteSoundEffect;
    }

    /// <summary>
    /// Turns a pixel rect into normalized anchors. On a 1125x2436 screen with y=102 and
    /// height=2202, anchorMin.y is 102/2436 ≈ 0.042 and anchorMax.y is 2304/2436 ≈ 0.946.
    /// </summary>
    void ApplySafeArea(Rect r)
    {
        Vector2 anchorMin = r.position;
        Vector2 anchorMax = r.position + r.size;
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        m_RootWindow.anchorMin = anchorMin;
        m_RootWindow.anchorMax = anchorMax;

        Debug.LogFormat("===New safe area applied to {0}: x={1}, y={2}, w={3}, h={4} on full extents w={5}, h={6}",
            name, r.x, r.y, r.width, r.height, Screen.width, Screen.height);
    }

    private void Start()
    {
        Co_WaitSendLoing = StartCoroutine(WaitSendLoginEventTracking());
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Switches on the active scene's build index instead of the scene parameter.
        var activeScene = SceneManager.GetActiveScene();

        switch (activeScene.buildIndex)
        {
            case (int)EScene.Preload:
                {
                    CloseAllWindow();
                    OpenWindow<UIPreloading>(EUIName.Preloading);
                }
                break;
            default:
                {
                    StartCoroutine(WaitOpen());
                }
                break;
        }
    }

    IEnumerator WaitOpen()
    {
        // No main UI opens until the GDPR step reports finished.
        yield return new WaitUntil(() => ApplicationScene.GetGDPRFinish);

        if (!GameSetting.Test_UIManagerNotLoad)
        {
            Common.PlayBackground("Common:bg");
            // && binds tighter than ||, so this reads as (EU user and not yet verified) or ads
            // consent missing or analytics consent missing.
            if (GameData.GetGDPR_EUUser() && GameData.GetGDPR_Verify() == false || (GameData.GetGDPR_ADS() == false || GameData.GetGDPR_Analytics() == false))
            {
                // Verified is set before the dialog opens, so the first clause is false on later
                // visits.
                if (GameData.GetGDPR_Verify() == false) GameData.SetGDPR_Verify(true);
                CloseAllWindow();
                OpenWindow<UIGDPR>(EUIName.GDPR, (win) =>
               {
                   win.Open(0);
               });
            }
            else
            {
                CloseAllWindow();
                OpenWindow<UIMainMenu>(EUIName.MainMenu);
            }

        }
    }

    Coroutine Co_WaitSendLoing;
    IEnumerator WaitSendLoginEventTracking()
    {
        // Login tracking is sent once, after the Facebook SDK finishes initializing.
        yield return new WaitUntil(() => FB.IsInitialized);
        GameData.Track_AF_Login();
    }


    /// <summary>
    /// 通过Prefab直接构建UI界面
    /// </summary>
    public void OpenWindow<T>(EUIName name, Action<T> openEvent = null) where T : UIWindowBase
    {
        // Loads the prefab at "UI/" plus the enum name. Instantiate runs the window's Awake before
        // the List_Window.Add below, so the depth it computes only sees earlier windows.
        var win = Instantiate(Resources.Load<UIWindowBase>("UI/" + name.ToString()), m_RootWindow);
        // Naming the object after the enum lets GetOpenWindow and CheckTopWindow find it later.
        win.name = name.ToString();
        win.transform.localPosition = Vector3.zero;
        win.transform.SetAsLastSibling();
        List_Window.Add(win);

        if (openEvent != null)
        {
            // Runs synchronously right after creation. The cast throws if the prefab's component
            // is not a T.
            openEvent((T)win);
        }
    }

    public void RemoveWindow(UIWindowBase win)
    {
        List_Window.Remove(win);
    }

    public T GetOpenWindow<T>(EUIName name) where T : UIWindowBase
    {
        // With several windows of the same name open, the earliest one opened is returned.
        var win = List_Window.Find(x => x.gameObject.name == name.ToString());

        if (win != null)
        {
            return (T)win;
        }

        return null;
    }

    public int GetCurrentWindowDepth()
    {
        if (List_Window.Count > 0)
        {
            // Walks from newest to oldest and skips static-depth windows. It returns the first
            // dynamic depth, or 0 when there is none.
            for (int i = List_Window.Count - 1; i >= 0; i--)
            {
                if (!List_Window[i].IsStaticDepth) return List_Window[i].Depth;
            }

            return 0;
        }
        else
        {
            return 0;
        }
    }

    public bool CheckTopWindow(EUIName win)
    {
        if (List_Window.Count <= 0) return false;
        // Enum.Parse throws if the top window's object name is not an EUIName member.
        return (EUIName)Enum.Parse(typeof(EUIName), List_Window[List_Window.Count - 1].gameObject.name) == win;
    }

    public void CloseAllWindow()
    {
        // Iterates over a copy because Close removes the window from List_Window, and changing the
        // list during enumeration would fail.
        var arr = List_Window.ToArray();

        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].Close();
            List_Window.Remove(arr[i]);
        }
    }

    public void LogWinCount()
    {
        Debug.Log("---> Log Win Count: " + List_Window.Count);
    }

    public void ActiveAllWindow(bool active)
    {
        List_Window.ForEach(x =>
        {
            // Only the CanvasGroup alpha changes; the windows stay in the list.
            x.Active(active);
        });
    }

    /// <summary>
    /// 关闭m_RootWindow中已打开的UI界面
    /// </summary>
    public void CloseWindow<T>(EUIName name) where T : UIWindowBase
    {
        var win = GetOpenWindow<T>(name);
        // SendMessage calls any method named Close on the window's GameObject. Nothing happens
        // when the window is not open.
        if (win != null) win.SendMessage("Close");
    }

    /// <summary>
    /// 飘字
    /// </summary>
    public void CreatFloatingTips(string txt)
    {
        // Each call opens a separate window, so several tips can be on screen at once.
        OpenWindow<UIFloatingTips>(EUIName.FloatingTips, (win) =>
        {
            win.Open(txt);
        });
    }

    public static PlayerInfoItem CreatPlayerInfoItem(Transform parent)
    {
        return Instantiate(Resources.Load<PlayerInfoItem>("UI/Unit/PlayerInfo"), parent);
    }

    public static void GameShare()
    {
        var path = UnityEngine.Application.persistentDataPath + "/_ShareIcon.png";
        // The share image is written to persistent storage only once and reused on later shares.
        if (!System.IO.File.Exists(path))
        {
            var shareIcon = Resources.Load<Texture2D>("ShareIcon");
            System.IO.File.WriteAllBytes(path, shareIcon.EncodeToPNG());
            Resources.UnloadAsset(shareIcon);
        }
        // The share text comes from the format string for key "1005", filled with 0.
        NCUtils.ShareMore(string.Format(LocalizationSetting.Instance.GetString("1005"), 0), "market://details?id=com.solnedor.rollingdomino.mz", path);
    }

    public bool GDPRTipsCheckShow()
    {
        // Opens the tips only for EU users, and only while neither the tips window nor the
        // gameplay window is open. Returns true when it opened them.
        if (GetOpenWindow<UIGDPRTips>(EUIName.GDPRTips) == null && GetOpenWindow<UIGamePlay>(EUIName.GamePlay) == null && GameData.GetGDPR_EUUser() == true)
        {
            if (GameData.GetGDPR_ADS() == false || GameData.GetGDPR_Analytics() == false)
            {
                OpenWindow<UIGDPRTips>(EUIName.GDPRTips);
                return true;
            }
        }
        return false;

    }

    public static void ShowCrossAds()
    {
        UIGDPR win = Instance.GetOpenWindow<UIGDPR>(EUIName.GDPR);
        if (win != null) return;

        if (GameData.GetNoAds() == false && GameData.GetTotalPlayTimes() >= 1 && CrossPromoView._instance != null)
        {
            // Polls ShowCrossPromoView every second, starting after one second, until the view is
            // ready.
            Instance.InvokeRepeating("ShowCrossPromoView", 1, 1);
        }
    }

    public static void CancleCrossAds()
    {
        // Stops any pending polling before hiding the view.
        if (Instance.IsInvoking("ShowCrossPromoView"))
        {
            Instance.CancelInvoke("ShowCrossPromoView");
        }
        if (CrossPromoView._instance != null)
        {
            CrossPromoView._instance.Hide();
        }
    }

    void ShowCrossPromoView()
    {
        if (CrossPromoView._instance.IsReady() == false)
        {
            Debug.Log("####Cross Promo View Not Ready");
            // Returning leaves the repeating invoke active, so it retries on the next tick.
            return;
        }

        // Polling stops once the view can be shown.
        CancelInvoke("ShowCrossPromoView");

        // sizeDelta is in canvas units; multiplying by scaleFactor gives screen pixels, so 300x250
        // at scale 2 becomes 600x500.
        float width = m_CrossPromoView.sizeDelta.x * Instance.m_Canvas.scaleFactor;
        float height = m_CrossPromoView.sizeDelta.y * Instance.m_Canvas.scaleFactor;
        // Position is passed in viewport coordinates (0..1), and the z rotation is negated for
        // Show.
        var v = Instance.m_Camera.WorldToViewportPoint(m_CrossPromoView.position);
        CrossPromoView._instance.Show(v.x, v.y, width, height, -m_CrossPromoView.localEulerAngles.z);
    }
}
