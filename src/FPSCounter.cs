/*
 * Counts the frames in each half second of real time and shows the rate as "N FPS" in a Text.
 * Counting pauses while the app is unfocused and restarts on refocus.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSData
{
    public int FPS;
    public float BallSize;
}

public class FPSCounter : MonoBehaviour
{
    public static FPSCounter Instance
    {
        get;
        private set;
    }

    [SerializeField]
    Text m_Text;
    const float fpsMeasurePeriod = 0.5f;
    int m_FpsAccumulator = 0;
    float m_FpsNextPeriod = 0;
    int m_CurrentFps;
    const string display = "{0} FPS";

    bool b_IsFocus = true;

    void Awake()
    {
        // The most recently awakened counter replaces any earlier Instance.
        Instance = this;

        m_FpsAccumulator = 0;
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }

    void Update()
    {
        if (b_IsFocus == false)
            return;

        m_FpsAccumulator++;

        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // The frame count is divided by the period, for example 30 frames in 0.5 s gives 60.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // Advances by the period from the previous deadline, not from now, so the windows stay
            // evenly spaced.
            m_FpsNextPeriod += fpsMeasurePeriod;
            m_Text.text = string.Format(display, m_CurrentFps);
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // A fresh window starts on refocus, so time spent unfocused is not counted.
            m_FpsAccumulator = 0;
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        }
        b_IsFocus = focus;
    }
}
