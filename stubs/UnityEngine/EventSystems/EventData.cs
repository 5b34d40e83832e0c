// Stand-in for the Unity engine: the event data the EventSystems handlers receive.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        // Screen position of the pointer; dragging while a drag is under way.
        public Vector2 position { get; set; }
        public bool dragging { get; set; }
    }
}
