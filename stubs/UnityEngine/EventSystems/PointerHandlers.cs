// Stand-in for UnityEngine.EventSystems' pointer handler interfaces (Unity engine): what a pointer entering, leaving, pressing, releasing and clicking calls on a component.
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

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData aEventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData aEventData);
    }
}
