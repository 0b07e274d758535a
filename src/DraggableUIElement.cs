/*
 * Drags a configured element with the pointer through the event-system handler interfaces, using
 * the same centre-and-limit clamping as DraggableButton. Pointer down stores the mouse position
 * and starts tracking. While the pointer is held, Update moves the element by the mouse movement
 * since the previous frame on each unblocked axis and clamps its local position. Pointer up raises
 * OnMouseDragEnded and stops tracking; clicks are only logged, with no split between click and
 * drag.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class DraggableUIElement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    [SerializeField] private GameObject element;
    [SerializeField] private Vector3 offsetLimit;
    /// <summary>
    /// Empty default delegate, so it can be invoked with no subscribers.
    /// </summary>
    public System.Action OnMouseDragEnded = () => { };
    [SerializeField] private bool blockAxisX;
    [SerializeField] private bool blockAxisY;
    [SerializeField] private bool blockAxisZ;
    Vector3 mouseDragStartPosition;
    bool mouseDragStarted;
    Vector3 elementStartPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pointer events are logged under the JBTEST tag.
        CommonExtensions.DebugLog("OnPointerDown", "JBTEST");
        mouseDragStartPosition = Input.mousePosition;
        mouseDragStarted = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CommonExtensions.DebugLog("OnPointerUp", "JBTEST");
        OnMouseDragEnded.Invoke();
        mouseDragStarted = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        CommonExtensions.DebugLog("OnPointerClick", "JBTEST");
    }
    
    private void Awake()
    {
        // The centre is offsetLimit below the start, so the start is the range's upper bound:
        // local y 40 with offsetLimit.y 40 gives centre 0 and allows -40 to 40.
        elementStartPos = element.transform.localPosition - offsetLimit;
    }
    
    void Update()
    {
        if (mouseDragStarted)
        {
            MoveElement();
        }
    }

    void MoveElement()
    {
        // The stored position is overwritten every frame, so after the first frame it holds the
        // previous frame's mouse position rather than the press point.
        var mouseDelta = Input.mousePosition - mouseDragStartPosition;
        mouseDragStartPosition = Input.mousePosition;
        if (!blockAxisX)
        {
            element.transform.position = element.transform.position.AddX(mouseDelta.x);
            if (element.transform.localPosition.x > elementStartPos.x + offsetLimit.x)
            {
                element.transform.localPosition =
                    element.transform.localPosition.ChangeX(elementStartPos.x + offsetLimit.x);
            }

            if (element.transform.localPosition.x < elementStartPos.x - offsetLimit.x)
            {
                element.transform.localPosition =
                    element.transform.localPosition.ChangeX(elementStartPos.x - offsetLimit.x);
            }
        }

        if (!blockAxisY)
        {
            element.transform.position = element.transform.position.AddY(mouseDelta.y);
            if (element.transform.localPosition.y > elementStartPos.y + offsetLimit.y)
            {
                // In the example above, a y of 55 is set back to 40.
                element.transform.localPosition =
                    element.transform.localPosition.ChangeY(elementStartPos.y + offsetLimit.y);
            }
            else if (element.transform.localPosition.y < elementStartPos.y - offsetLimit.y)
            {
                element.transform.localPosition =
                    element.transform.localPosition.ChangeY(elementStartPos.y - offsetLimit.y);
            }
        }

        if (!blockAxisZ)
        {
            element.transform.position = element.transform.position.AddZ(mouseDelta.z);
            if (element.transform.localPosition.z > elementStartPos.z + offsetLimit.z)
            {
                element.transform.localPosition =
                    element.transform.localPosition.ChangeZ(elementStartPos.z + offsetLimit.z);
            }
            else if (element.transform.localPosition.z < elementStartPos.z - offsetLimit.z)
            {
                element.transform.localPosition =
                    element.transform.localPosition.ChangeZ(elementStartPos.z - offsetLimit.z);
            }
        }
    }
}
