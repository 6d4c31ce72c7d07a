/*
 * Runs one domino level at a time. StartLevel builds the level and the ball. It then either snaps
 * the camera and calls DoStartInit, or lets the MoveToNextLevel coroutine glide the camera over
 * from the previous level before firing the same start notifications. StartLevel and that
 * coroutine share m_NowLevel and m_LastLevel, which differ only while a transition is running.
 * Results are checked through CheckDominoAllDown, which calls CheckDomino after a quiet second and
 * reports through OnLevelOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : PBase
{

    public static GameManager Instance { get; private set; }
    public LineRenderer m_LineRenderer;
    public Transform m_DragLine;
    public Transform m_DragPoint;
    public LevelConfig m_CurrentLevel;
    public bool IsGameOver { get; private set; }
    public int CurrentDiamond { get; private set; }
    public int CurrentKey { get; private set; }

    private GameObject m_NowLevel;
    private GameObject m_LastLevel;
    private GameObject m_NowTheme;

    /// <summary>
    /// Counts the domino sounds started within the last DominoSoundInterval seconds.
    /// PlayDominoSound raises it, and the FinishDominoSound it schedules lowers it again.
    /// </summary>
    private int m_DominoSoundCount = 0;

    public System.Action<GameObject> OnLevelStart;
    public System.Action<GameObject> OnLevelStartMotionOver;
    public System.Action<bool> OnLevelOver;
    /// <summary>
    /// The camera's offset from the origin, taken at awake. The camera is later put at a level's
    /// position plus this offset, so every level is framed the same way.
    /// </summary>
    private Vector3 m_CameraPosDir;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Instance = this;
        IsGameOver = true;
        //main camera offset to 0.
        m_CameraPosDir = Camera.main.transform.position - Vector3.zero;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // A saved index inside the level list starts that level and records it as last played. An
        // index at or past the end replays the last played level instead; with 30 levels, index 30
        // does this.
        if (GameData.GetLevelIndex() < LevelSetting.Instance.levels.Length)
        {
            var levelconfig = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelIndex());
            GameData.SetLevelLastPlay(levelconfig.Index);
            StartLevel(levelconfig);
        }
        else
        {
            StartLevel(LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay()));
        }
    }

    void Update()
    {
        if (Time.timeScale == 0 && Input.anyKey)
        {
            Time.timeScale = 1;
        }
    }

    #region Functions
    /// <summary>
    /// Start the Level.
    /// </summary>
    /// <param name="config">Target level config.</param>
    /// <param name="forceMove">Foce scene to replay the ball.</param>
    public void StartLevel(LevelConfig config, bool forceMove = false)
    {
        if (SkinManager.Instance != null)
        {
            SkinManager.Instance.CheckLimitSkin();
        }

        var shaker = Camera.main.gameObject.GetComponent<CameraShake>();
        if (shaker != null)
        {
            shaker.enabled = false;
            Destroy(shaker);
        }

        // On the first start m_CurrentLevel is null, so the new level counts as a replay of
        // itself. No transition runs and the camera is snapped.
        int lastLevelIndex = m_CurrentLevel == null ? config.Index : m_CurrentLevel.Index;

        //Reset State.
        CancelInvoke("SetStartState");
        CancelInvoke("CheckDomino");
        CancelInvoke("FinishDominoSound");
        // This also stops a MoveToNextLevel that is still running, so that coroutine never
        // finishes its own level swap.
        StopAllCoroutines();
        // Pending FinishDominoSound calls were just cancelled, so the counter restarts at zero
        // instead of keeping slots that would never be freed.
        m_DominoSoundCount = 0;
        CurrentDiamond = 20;
        CurrentKey = 0;
        IsGameOver = true;
        // A level still in transit takes the old level's place, as MoveToNextLevel would have done.
        if (m_NowLevel != m_LastLevel)
        {
            Destroy(m_LastLevel);
            m_LastLevel = m_NowLevel;
        }

        m_CurrentLevel = config;
        m_NowLevel = Instantiate(m_CurrentLevel.m_LevelObj);

        //Setup Player.
        var player = Instantiate(Resources.Load<GameObject>("Player/PlayerBall"), m_NowLevel.transform);
        player.name = "PlayerBall";
        Vector3 playerPos = m_NowLevel.transform.Find("BallPos").position;
        playerPos.y = player.GetComponent<SphereCollider>().radius + 0.05f;
        player.transform.position = playerPos;

        //Camera start animation.
        m_NowTheme = null;
        // A transition runs only when a previous level exists, the index changed and forceMove is
        // false. The new level sits 50 units along Z from the previous one, forward for a higher
        // index and backward for a lower one. From index 3 at z = 50, index 4 goes to z = 100 and
        // index 2 to z = 0.
        if (m_LastLevel != null && lastLevelIndex != m_CurrentLevel.Index && !forceMove)
        {
            m_NowLevel.transform.position = m_LastLevel.transform.position + Vector3.forward * 50 * (m_CurrentLevel.Index < lastLevelIndex ? -1 : 1);
            StartCoroutine(MoveToNextLevel());
        }
        else
        {
            Camera.main.backgroundColor = m_CurrentLevel.m_ThemeColor;
            if (m_LastLevel != null)
            {
                m_NowLevel.transform.position = m_LastLevel.transform.position + Vector3.forward * 50 * (m_CurrentLevel.Index < lastLevelIndex ? -1 : 1);
                m_LastLevel.SetActive(false);
                Destroy(m_LastLevel);
            }
            else
            {
                m_NowLevel.transform.position = Vector3.zero;
            }

            m_LastLevel = m_NowLevel;

            // The camera jumps only on a replay or with forceMove. On the first start this puts it
            // at the origin plus m_CameraPosDir.
            if (lastLevelIndex == m_CurrentLevel.Index || forceMove)
            {
                Camera.main.transform.position = m_NowLevel.transform.position + m_CameraPosDir;
            }
            DoStartInit();
        }

        UpdateTheme();
    }

    public void DoStartInit()
    {
        BallController.Instance.OnLevelStart(m_NowLevel);
        PlayGuide.Instance.Init(m_NowLevel);
        if (OnLevelStart != null)
            OnLevelStart(m_NowLevel);
        if (OnLevelStartMotionOver != null)
        {
            OnLevelStartMotionOver(m_NowLevel);
        }
    }

    public void SetGameStartState()
    {
        IsGameOver = false;
    }

    IEnumerator MoveToNextLevel()
    {
        float distance;
        bool isStart = false;
        float duration = 1;
        Vector3 targetPos = m_NowLevel.transform.position + m_CameraPosDir;
        // The WaitUntil predicate runs once per frame and does the animation itself. Each frame
        // the camera and background close deltaTime × CameraSpeed of the remaining gap, so the
        // motion slows near the target. With CameraSpeed 5 at 60 fps, that is about 8% per frame.
        yield return new WaitUntil(() =>
        {
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, m_CurrentLevel.m_ThemeColor, Time.deltaTime * GameSetting.CameraSpeed);
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, targetPos, Time.deltaTime * GameSetting.CameraSpeed);
            duration -= Time.deltaTime;
            distance = Vector3.Distance(Camera.main.transform.position, targetPos);
            // Within 25 units the old level is destroyed and the ball and OnLevelStart listeners
            // are told the level has begun. isStart keeps this to a single time. Afterwards both
            // level fields match, so a later StartLevel skips the in-transit swap.
            if (distance < 25 && !isStart)
            {
                isStart = true;
                Destroy(m_LastLevel);
                m_LastLevel = m_NowLevel;
                BallController.Instance.OnLevelStart(m_NowLevel);
                if (OnLevelStart != null)
                    OnLevelStart(m_NowLevel);
            }
            return distance < GameSetting.CameraThreshold;
        });
        // Once under CameraThreshold the camera and color are set exactly. PlayGuide is
        // initialized and OnLevelStartMotionOver fires only after that.
        Camera.main.backgroundColor = m_CurrentLevel.m_ThemeColor;
        Camera.main.transform.position = targetPos;
        PlayGuide.Instance.Init(m_NowLevel);
        if (OnLevelStartMotionOver != null)
        {
            OnLevelStartMotionOver(m_NowLevel);
        }
    }

    public void CheckDominoAllDown()
    {
        // Each call restarts the one-second delay. Calls at 0 s, 0.5 s and 0.8 s lead to a single
        // CheckDomino at 1.8 s.
        CancelInvoke("CheckDomino");
        Invoke("CheckDomino", 1);
    }

    private bool CheckDomino()
    {
        Debug.Log("===Check Game Result");
        // A bonus level passes when at least 95% of its dominoes are down. Any other level fails
        // as soon as one DominoUnit under the level's Domino child is still standing.
        if (m_CurrentLevel.IsBonusLevel)
        {
            var rate = GetPushDownRatio();
            bool _success = rate >= 0.95f;
            GameOver(_success);
            return _success;
        }
        else
        {
            var parent = m_NowLevel.transform.Find("Domino");
            var list = parent.GetComponentsInChildren<DominoUnit>();
            for (int i = 0; i < list.Length; i++)
            {
                if (!list[i].IsDown)
                {
                    GameOver(false);
                    return false;
                }
            }
            GameOver(true);
            return true;
        }
    }

    public float GetPushDownRatio()
    {
        int downCount = 0;
        var parent = m_NowLevel.transform.Find("Domino");
        var list = parent.GetComponentsInChildren<DominoUnit>();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].IsDown)
            {
                downCount += 1;
            }
        }
        // This is the fraction of DominoUnit components under the Domino child that are down. For
        // example, 19 down out of 20 gives 0.95, just enough to pass a bonus level.
        return downCount * 1f / list.Length;
    }

    void GameOver(bool success)
    {
        Debug.Log("===Do GameOver Event");
        if (OnLevelOver != null)
            OnLevelOver(success);
    }

    /// <summary>
    /// Play domino falling sound effect.
    /// </summary>
    public void PlayDominoSound()
    {
        // At most MaxDominoSound plays can overlap within one DominoSoundInterval, and extra calls
        // are dropped. With a cap of 3, a fourth domino falling in that window makes no sound.
        if (m_DominoSoundCount >= GameSetting.MaxDominoSound)
        {
            return;
        }


        m_DominoSoundCount++;
        Common.PlaySoundEffect("Common:domino");
        Invoke("FinishDominoSound", GameSetting.DominoSoundInterval);
    }

    void FinishDominoSound()
    {
        m_DominoSoundCount--;
    }
    /// <summary>
    /// Add diamond when touch diamond block.
    /// </summary>
    public void AddDiamond()
    {
        CurrentDiamond++;
    }
    /// <summary>
    /// Add key when touch key block.
    /// </summary>
    public void AddKey()
    {
        CurrentKey++;
    }

    public void ActiveLevel(bool active)
    {
        if (m_NowLevel == null) return;
        m_NowLevel.SetActive(active);
    }

    public void UpdateBallSkin()
    {
        if (m_NowLevel == null) return;
        var ball = m_NowLevel.GetComponentInChildren<BallUnit>();
        if (ball == null) return;
        ball.Init();
    }

    public void UpdateTheme()
    {
        // The theme in use is placed on the current level, replacing the one shown before.
        ThemeConfig config = ThemeSetting.Instance.GetConfig(GameData.GetThemeUse());
        if (m_NowTheme != null)
            Destroy(m_NowTheme);
        m_NowTheme = Instantiate(config.Prefab, m_NowLevel.transform);
        BackgroundManager.Instance.SetBackground(config.Background);
    }
    #endregion

    #region RenveVan AD
    /// <summary>
    /// Gates the repeating banner check. HideBannerAds clears it, and pending repeats then do
    /// nothing until ShowBannerAds sets it again.
    /// </summary>
    private bool b_ShowBanner = true;

    public void ShowBannerAds()
    {
        b_ShowBanner = true;
        // Repeats every 2 seconds, re-showing the banner if it has been hidden; b_ShowBanner gates
        // each repeat. The earlier repeat is replaced, so calls do not pile up timers.
        CancelInvoke("OnBannerShow");
        InvokeRepeating("OnBannerShow", 1, 2);
    }

    public void HideBannerAds()
    {
        b_ShowBanner = false;
        HideAds();
    }

    new protected void OnBannerShow()
    {
        if (!b_ShowBanner) return;
        base.OnBannerShow();
    }
    #endregion
}
