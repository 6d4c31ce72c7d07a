// Part of the Unity engine stand-in: ExecuteEvents, sending a UI event to the handler components of an object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, e) => h.OnPointerDown((PointerEventData)e); } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, e) => h.OnPointerUp((PointerEventData)e); } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, e) => h.OnPointerClick((PointerEventData)e); } }
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get { return (h, e) => h.OnInitializePotentialDrag((PointerEventData)e); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, e) => h.OnBeginDrag((PointerEventData)e); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, e) => h.OnDrag((PointerEventData)e); } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, e) => h.OnEndDrag((PointerEventData)e); } }

        // Every enabled handler component of the object gets the event; false when there was none.
        // A handler's exception is reported and the others still run, as in Unity.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    StandIn.Out.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
                }
            }
            return handlers.Count > 0;
        }

        // Sends to the object or, failing that, its nearest parent that handles the event; returns who got it.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            GameObject handlerObject = GetEventHandler<T>(root);
            if (handlerObject != null) Execute(handlerObject, eventData, functor);
            return handlerObject;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (GetHandlers<T>(t.gameObject).Count > 0) return t.gameObject;
            }
            return null;
        }

        static List<T> GetHandlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> result = new List<T>();
            if (go == null || !go.activeInHierarchy) return result;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T)) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled) continue;
                result.Add((T)(object)c);
            }
            return result;
        }
    }
}
