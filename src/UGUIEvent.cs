/*
 * Extends EventTrigger so code can subscribe to UI pointer, drag, selection and navigation events
 * through C# events. Each override first runs the base EventTrigger handling, which invokes any
 * entries set in the Inspector, then raises the matching event if it has subscribers. Because
 * EventTrigger handles every event interface, an object with this component receives all of them.
 * This can stop drag or scroll events from reaching a handler on a parent.
 */
using UnityEngine.EventSystems;

public class UGUIEvent : EventTrigger
{
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // The base call comes first, so Inspector entries run before C# subscribers.
        base.OnBeginDrag(eventData);

        // An event with no subscribers is null, so it is raised only after this check.
        if (onBeginDrag != null)
        {
            onBeginDrag(eventData);
        }
    }

    public override void OnCancel(BaseEventData eventData)
    {
        base.OnCancel(eventData);

        if (onCancel != null)
        {
            onCancel(eventData);
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        if (onDeselect != null)
        {
            onDeselect(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    /// <summary>
    /// Sent to the object under the pointer when a drag ends over it, not to the dragged object.
    /// </summary>
    public override void OnDrop(PointerEventData eventData)
    {
        base.OnDrop(eventData);

        if (onDrop != null)
        {
            onDrop(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        if (onEndDrag != null)
        {
            onEndDrag(eventData);
        }
    }

    /// <summary>
    /// Sent when a press lands on a drag handler, before OnBeginDrag, whether or not a drag
    /// follows.
    /// </summary>
    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        base.OnInitializePotentialDrag(eventData);

        if (onInitializePotentialDrag != null)
        {
            onInitializePotentialDrag(eventData);
        }
    }

    /// <summary>
    /// Receives navigation input as AxisEventData, which carries a move direction instead of a
    /// pointer position.
    /// </summary>
    public override void OnMove(AxisEventData eventData)
    {
        base.OnMove(eventData);

        if (onMove != null)
        {
            onMove(eventData);
        }
    }

    /// <summary>
    /// Fires on release only when the press started on this same object.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if (onPointerClick != null)
        {
            onPointerClick(eventData);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (onPointerDown != null)
        {
            onPointerDown(eventData);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (onPointerEnter != null)
        {
            onPointerEnter(eventData);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        if (onPointerExit != null)
        {
            onPointerExit(eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        if (onPointerUp != null)
        {
            onPointerUp(eventData);
        }
    }

    public override void OnScroll(PointerEventData eventData)
    {
        base.OnScroll(eventData);

        if (onScroll != null)
        {
            onScroll(eventData);
        }
    }

    /// <summary>
    /// Select and Deselect arrive when the EventSystem's selection changes. Submit, Cancel and
    /// UpdateSelected arrive only while this object is selected.
    /// </summary>
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        if (onSelect != null)
        {
            onSelect(eventData);
        }
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);

        if (onSubmit != null)
        {
            onSubmit(eventData);
        }
    }

    /// <summary>
    /// Sent every frame while the object stays selected, so subscribers run once per frame.
    /// </summary>
    public override void OnUpdateSelected(BaseEventData eventData)
    {
        base.OnUpdateSelected(eventData);

        if (onUpdateSelected != null)
        {
            onUpdateSelected(eventData);
        }
    }

    /// <summary>
    /// One generic delegate shape serves every event, typed by the event data that the callback
    /// receives.
    /// </summary>
    public delegate void EventParam<T>(T t);

    /// <summary>
    /// Declared as events, so outside code can only add or remove handlers with += and -=, and only
    /// this class raises them.
    /// </summary>
    public event EventParam<PointerEventData> onBeginDrag;
    public event EventParam<BaseEventData> onCancel;
    public event EventParam<BaseEventData> onDeselect;
    public event EventParam<PointerEventData> onDrag;
    public event EventParam<PointerEventData> onDrop;
    public event EventParam<PointerEventData> onEndDrag;
    public event EventParam<PointerEventData> onInitializePotentialDrag;
    public event EventParam<AxisEventData> onMove;
    public event EventParam<PointerEventData> onPointerClick;
    public event EventParam<PointerEventData> onPointerDown;
    public event EventParam<PointerEventData> onPointerEnter;
    public event EventParam<PointerEventData> onPointerExit;
    public event EventParam<PointerEventData> onPointerUp;
    public event EventParam<PointerEventData> onScroll;
    public event EventParam<BaseEventData> onSelect;
    public event EventParam<BaseEventData> onSubmit;
    public event EventParam<BaseEventData> onUpdateSelected;
}
