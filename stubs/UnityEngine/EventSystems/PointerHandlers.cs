// Stand-in for UnityEngine.EventSystems' pointer handler interfaces (Unity engine): what a pointer press, release and click call on a component.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData aEventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData aEventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData aEventData);
    }
}
