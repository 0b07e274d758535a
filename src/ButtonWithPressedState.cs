/*
 * Button that records whether a pointer is currently held down on it, exposed as Pressed for
 * Button3DClickAnimationController to poll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonWithPressedState : Button
{
    private bool pressed;
    public bool Pressed { get => pressed; }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        pressed = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        pressed = false;
    }
}
