// Stand-in for UnityEngine.EventSystems' pointer events (the engine is not here): the data of one
// pointer press, and the handler interfaces EngineStandIn.Engine.Click / Drag call on the pressed
// object (or the nearest parent that has a handler), as the engine's event system does after a
// raycast.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
