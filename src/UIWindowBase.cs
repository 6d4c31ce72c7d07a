/*
 * Base component for windows that UIManager opens. Awake places its canvas sorting order above the
 * newest dynamic window. Close unregisters it from the manager, destroys it and fires OnCloseOpen.
 * Active hides or shows it through alpha. MoveScaleTo animates a move and shrink, then closes the
 * window.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI Window的基类
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
[RequireComponent(typeof(CanvasGroup))]
public class UIWindowBase : MonoBehaviour
{
    [SerializeField] protected Canvas m_Canvas;
    [SerializeField] protected CanvasGroup m_CanvasGroup;
    [SerializeField] protected bool m_IsStaticDepth;

    /// <summary>
    /// Invoked at the end of Close, after the window is removed from the manager.
    /// </summary>
    public System.Action OnCloseOpen;
    public bool IsStaticDepth { get { return m_IsStaticDepth; } }
    public int Depth { get { return m_Canvas.sortingOrder; } }

    protected virtual void Awake()
    {
        // Override sorting lets this canvas's sortingOrder apply on its own instead of inheriting
        // the parent's.
        m_Canvas.overrideSorting = true;
        int _depth = UIManager.Instance != null ? UIManager.Instance.GetCurrentWindowDepth() : 0;
        if (!m_IsStaticDepth)
        {
            if (_depth > 0)
            {
                // Stacks ten above the newest dynamic window, so a window at 60 puts this one at
                // 70. With no such window it starts at 50. Static-depth windows keep the prefab's
                // order.
                m_Canvas.sortingOrder = _depth + 10;
            }
            else
            {
                m_Canvas.sortingOrder = 50;
            }
        }
    }

    public virtual void Close()
    {
        UIManager.Instance.RemoveWindow(this);
        // Destroy is deferred to the end of the frame, so the callback below still runs.
        Destroy(gameObject);
        if (OnCloseOpen != null) OnCloseOpen();
    }

    public void Active(bool active)
    {
        m_CanvasGroup.alpha = active ? 1 : 0;
    }

    protected IEnumerator MoveScaleTo(Vector3 pos, Image mask)
    {
        if (mask != null)
        {
            mask.color = new Color(mask.color.r, mask.color.g, mask.color.b, 0);
        }

        Vector3 endPos = pos;
        Vector3 startPos = transform.position;
        float duration = 0.5f;
        // Counts down from 0.5 seconds of unscaled time, so the animation also runs while
        // timeScale is 0. At 0.25 remaining, the window is halfway to pos at scale 0.5.
        yield return new WaitWhile(() =>
        {
            transform.position = Vector3.Lerp(startPos, endPos, 1f - duration / 0.5f);
            transform.localScale = Vector3.one * (duration / 0.5f);
            duration -= Time.unscaledDeltaTime;
            return duration > 0;
        });
        Close();
    }

    #region 编辑器使用

    /// <summary>
    /// Runs in the editor when the component is added or reset, so the references are filled in
    /// automatically.
    /// </summary>
    private void Reset()
    {
        BindingInit();
    }

    [ContextMenu("Binding Init")]
    void BindingInit()
    {
        m_Canvas = gameObject.GetComponent<Canvas>();
        m_CanvasGroup = gameObject.GetComponent<CanvasGroup>();
    }
    #endregion
}
