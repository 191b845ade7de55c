// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData (Unity engine): the data passed to UI event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem aEventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem aEventSystem) : base(aEventSystem)
        {
        }
    }
}
