// Part of the Unity engine stand-in: the event data of the UI event system (base, pointer, axis).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public class AxisEventData : BaseEventData
    {
    }
}
