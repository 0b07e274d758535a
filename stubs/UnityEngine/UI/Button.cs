// Stand-in for UnityEngine.UI's Selectable and Button (the engine is not here): a Selectable takes
// pointer presses while interactable; a Button calls its onClick listeners when clicked while active
// and interactable. Subclasses may override the pointer handlers and Awake.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private bool interactableValue = true;

        public bool interactable
        {
            get
            { return interactableValue; }
            set
            { interactableValue = value; }
        }

        public bool IsInteractable()
        {
            return interactableValue;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Listeners added at run time are not serialized: a clone starts with none.
        [System.NonSerialized]
        private ButtonClickedEvent onClickValue = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get
            { return onClickValue; }
            set
            { onClickValue = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClickValue.Invoke();
            }
        }
    }
}
