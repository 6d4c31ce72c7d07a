/*
 * Defines an inclusive random integer range and one configuration asset holding camera, ball,
 * input, domino and test values. GameSetting loads itself from Resources the first time Instance
 * is read. Every static property reads its field through Instance, so the first property access
 * triggers that load. Values are edited on the asset in the Inspector, and the field initializers
 * only set defaults on a newly created asset. AppPlatform is the one property that is computed at
 * runtime from Common checks instead of read from a field.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable so a MinMaxInt field on a serialized object is saved and shown in the Inspector.
/// </summary>
[Serializable]
public struct MinMaxInt
{
    public int Min;
    public int Max;

    /// <summary>
    ///  Returns a random integer number between min [inclusive] and max [inclusive]
    /// </summary>
    /// <returns></returns>
    public int GetRandom()
    {
        // Unity's integer Random.Range excludes its upper bound, so Max + 1 makes Max reachable:
        // Min 2 and Max 4 call Range(2, 5) and return 2, 3 or 4.
        return UnityEngine.Random.Range(Min, Max + 1);
    }
}

[CreateAssetMenu(menuName = "Game Config/Game Setting")]
public class GameSetting : ScriptableObject
{
    /// <summary>
    /// Cached asset shared by every static property; it stays null until Instance first loads it.
    /// </summary>
    private static GameSetting _Instance;

    public enum Layer
    {
        Default = 0,
        Domino = 8,
    }

    /// <summary>
    /// The private serialized fields stay editable in the Inspector while code reads them only
    /// through the static properties below.
    /// </summary>
    [SerializeField]
    Shader m_TransparentShader;

    [SerializeField]
    bool m_Test_GDPR;

    [SerializeField]
    bool m_Test_FPS;

    [SerializeField]
    bool m_Test_ShowGMTools;

    [SerializeField]
    bool m_Test_IphoneXUI;

    [SerializeField]
    bool m_Test_UnityLog;

    [SerializeField]
    bool m_Test_FakeSubscription;

    [SerializeField]
    bool m_Test_UIManagerNotLoad;

    [SerializeField]
    bool m_Test_IsTestLevel;

    [SerializeField]
    LevelConfig m_Test_TestLevel;

    [Space]
    [SerializeField]
    PlatformVersion m_PlatformVersion;

    public static GameSetting Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed or unloaded asset as null, so the
            // asset is loaded again then. If no asset named Game Setting is in a Resources folder,
            // Load returns null and every static property throws when read.
            if (_Instance == null)
            {
                _Instance = Resources.Load<GameSetting>("Game Setting");
            }
            return _Instance;
        }
    }

    #region Test Data

    /// <summary>
    /// The Header attribute only labels the Inspector group; a new asset starts with English.
    /// </summary>
    [SerializeField, Header("Test Setting")]
    SystemLanguage m_TestLanguage = SystemLanguage.English;

    public static SystemLanguage TestLanguage
    {
        get { return Instance.m_TestLanguage; }
    }

    #endregion

    #region Property

    /// <summary>
    /// Returns null when no shader is assigned on the asset.
    /// </summary>
    public static Shader TransparentShader
    {
        get
        {
            return Instance.m_TransparentShader;
        }
    }

    /// <summary>
    /// Returns the value stored on the asset, while AppPlatform below works the platform out at
    /// runtime instead.
    /// </summary>
    public static PlatformVersion PlatformVersion
    {
        get
        {
            return Instance.m_PlatformVersion;
        }
    }

    #endregion

    #region Camera
    [SerializeField]
    float m_CameraSpeed = 5;

    [SerializeField]
    float m_CameraThreshold = 0.05f;

    [SerializeField]
    float m_CameraShakeDuration = 0.2f;

    [SerializeField]
    float m_CameraShakeAmount = 0.15f;

    [SerializeField]
    float m_CameraShakeFactor = 2;

    /// <summary>
    /// These properties keep no cache, so each read returns the value currently stored on the
    /// asset.
    /// </summary>
    public static float CameraSpeed { get { return Instance.m_CameraSpeed; } }

    public static float CameraThreshold { get { return Instance.m_CameraThreshold; } }

    public static float CameraShakeDuration { get { return Instance.m_CameraShakeDuration; } }

    public static float CameraShakeAmount { get { return Instance.m_CameraShakeAmount; } }
    public static float CameraShakeFactor { get { return Instance.m_CameraShakeFactor; } }

    #endregion

    #region Ball

    [SerializeField]
    float m_BallSpeed = 20;

    [SerializeField]
    float m_BallRotateFactor = 1;

    [SerializeField]
    float m_LineMaxLength = 15;

    public static float BallSpeed { get { return Instance.m_BallSpeed; } }

    /// <summary>
    /// 球旋转系数，球的角速度是木块的角速度倍速系数，由于木块无法旋转几乎靠近90度，所以需要增大因数
    /// </summary>
    public static float BallRotateFactor { get { return Instance.m_BallRotateFactor; } }

    /// <summary>
    /// 最长绘制线的距离
    /// </summary>
    public static float LineMaxLength { get { return Instance.m_LineMaxLength; } }

    #endregion

    #region Input

    [SerializeField]
    float m_DragFactor = 0.025f;

    [SerializeField]
    float m_DragThreshold = 10;

    public static float DragFactor
    {
        get
        {
            return Instance.m_DragFactor;
        }
    }

    public static float DragThreshold
    {
        get
        {
            return Instance.m_DragThreshold;
        }
    }

    #endregion

    #region Domino

    /// <summary>
    /// 颜色变化间隔
    /// </summary>
    [SerializeField]
    float m_TweenColorDuration = 1;

    /// <summary>
    /// 触发倒下事件的角度
    /// </summary>
    [SerializeField]
    float m_AngleThreshold = 10;

    /// <summary>
    /// 触发掉落声音的倾斜角度
    /// </summary>
    [SerializeField]
    float m_FallenThreshold = 10;

    /// <summary>
    /// 最大倒下的声音
    /// </summary>
    [SerializeField]
    int m_MaxDominoSound = 10;

    [SerializeField]
    float m_DominoSoundInterval = 0.15f;

    /// <summary>
    /// 推力
    /// </summary>
    [SerializeField]
    float m_PushForce = 10;

    /// <summary>
    /// 推的力矩
    /// </summary>
    [SerializeField]
    float m_PushTorque = 10;

    public static float TweenColorDuration { get { return Instance.m_TweenColorDuration; } }

    public static float AngleThreshold { get { return Instance.m_AngleThreshold; } }

    public static float FallenThreshold { get { return Instance.m_FallenThreshold; } }

    /// <summary>
    /// 最大声音数量
    /// </summary>
    public static int MaxDominoSound { get { return Instance.m_MaxDominoSound; } }
    public static float DominoSoundInterval { get { return Instance.m_DominoSoundInterval; } }

    /// <summary>
    /// 推动力
    /// </summary>
    public static float PushForce { get { return Instance.m_PushForce; } }

    /// <summary>
    /// 推动力矩
    /// </summary>
    public static float PushTorque { get { return Instance.m_PushTorque; } }

    #endregion

    #region Test Setting

    /// <summary>
    /// 是否显示Unity Log
    /// </summary>
    public static bool Test_UnityLog { get { return Instance.m_Test_UnityLog; } }

    /// <summary>
    /// 是否展示GM工具
    /// </summary>
    public static bool Test_ShowGMTools { get { return false; } }

    /// <summary>
    /// 用于测试GDPR的Bool值
    /// </summary>
    public static bool TestGDPR { get { return Instance.m_Test_GDPR; } }

    /// <summary>
    /// 是否展示FPS
    /// </summary>
    public static bool ShowFPS { get { return Instance.m_Test_FPS; } }

    /// <summary>
    /// 用于测试IPhoneX上的UI结构
    /// </summary>
    public static bool TestIphoneXUI { get { return Instance.m_Test_IphoneXUI; } }

    /// <summary>
    /// 是否设置为模拟订阅状态
    /// </summary>
    public static bool Test_FakeSubscription { get { return Instance.m_Test_FakeSubscription; } }

    /// <summary>
    /// 是否不加载公司LOGO
    /// </summary>
    public static bool Test_UIManagerNotLoad { get { return Instance.m_Test_UIManagerNotLoad; } }

    /// <summary>
    /// 是否是测试关卡
    /// </summary>
    public static bool Test_IsTestLevel { get { return Instance.m_Test_IsTestLevel; } }

    /// <summary>
    /// 自定义测试关卡的配置表
    /// </summary>
    public static LevelConfig Test_TestLevel
    {
        // Returns whatever LevelConfig is assigned, or null; it does not check Test_IsTestLevel.
        get
        {
            return Instance.m_Test_TestLevel;
        }
    }

    #endregion

    /// <summary>
    /// 获取游戏的平台
    /// </summary>
    public static PlatformVersion AppPlatform
    {
        get
        {
            // The checks run in order, so a package that passes both Common checks reports
            // ChineseAudit, and one that passes neither reports International.
            if (Common.IsAuditPackage())
            {
                return PlatformVersion.ChineseAudit;
            }
            else if (Common.IsDomesticAdPackage())
            {
                return PlatformVersion.ChineseAndroid;
            }
            else
            {
                return PlatformVersion.International;
            }
        }
    }
}
