using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pages a horizontal ScrollRect: one active child of the content at a time is moved to the
/// centre. A drag that ends past the threshold moves to the next or previous child.
/// </summary>
public class CenterOnChild : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect m_ScrollRect;

    /// <summary>
    /// Drag distance in pixels that turns the page.
    /// </summary>
    public float m_DragThreshold = 50f;

    public float m_MoveSpeed = 10f;

    public Action<GameObject> OnCenterEnter;

    private List<RectTransform> List_Child = new List<RectTransform>();
    private int m_CurrentIndex = 0;
    private Vector2 m_TargetPos;
    private Vector2 m_DragStartPos;
    private bool b_IsMoving;

    /// <summary>
    /// Collects the active children of the content; call it after the pages are built.
    /// </summary>
    public void Init()
    {
        List_Child.Clear();
        RectTransform content = m_ScrollRect.content;
        for (int i = 0; i < content.childCount; i++)
        {
            Transform child = content.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                List_Child.Add((RectTransform)child);
            }
        }
    }

    /// <summary>
    /// Centres the child at index, clamped to the children there are, and raises OnCenterEnter.
    /// </summary>
    public void MoveToSelect(int index)
    {
        if (List_Child.Count == 0)
            return;
        m_CurrentIndex = Mathf.Clamp(index, 0, List_Child.Count - 1);
        RectTransform child = List_Child[m_CurrentIndex];
        // The content moves by the child's offset, so the child lands where the content's origin
        // was.
        m_TargetPos = m_ScrollRect.content.anchoredPosition;
        m_TargetPos.x = -child.anchoredPosition.x;
        b_IsMoving = true;
        if (OnCenterEnter != null)
        {
            OnCenterEnter(child.gameObject);
        }
    }

    void Update()
    {
        if (!b_IsMoving)
            return;
        RectTransform content = m_ScrollRect.content;
        content.anchoredPosition = Vector2.Lerp(content.anchoredPosition, m_TargetPos, Time.unscaledDeltaTime * m_MoveSpeed);
        if (Vector2.Distance(content.anchoredPosition, m_TargetPos) < 1f)
        {
            content.anchoredPosition = m_TargetPos;
            b_IsMoving = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        b_IsMoving = false;
        m_DragStartPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float delta = eventData.position.x - m_DragStartPos.x;
        // Dragging to the left shows the next page, to the right the previous one; a short drag
        // returns to the current page.
        if (delta < -m_DragThreshold)
        {
            MoveToSelect(m_CurrentIndex + 1);
        }
        else if (delta > m_DragThreshold)
        {
            MoveToSelect(m_CurrentIndex - 1);
        }
        else
        {
            MoveToSelect(m_CurrentIndex);
        }
    }
}
