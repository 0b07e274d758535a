/*
 * A Button that drags a target object with the mouse and counts a press as a click only if the
 * pointer ended where it started. Pointer down begins tracking. While the pointer is held, Update
 * records the latest mouse position and moves the object by that frame's mouse delta on every
 * unblocked axis, clamping its local position. Pointer up decides click or drag and raises
 * OnMouseDragEnded; the later click event runs the base Button click and OnMouseClick only for a
 * click.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableButton : Button
{
    public GameObject objectToDrag;
    /// <summary>
    /// Allowed travel per axis on each side of the range centre, in local units.
    /// </summary>
    public Vector3 offsetLimit;
    /// <summary>
    /// Empty default delegates let both be invoked with no subscribers.
    /// </summary>
    public System.Action OnMouseDragEnded = () => { };
    public System.Action OnMouseClick = () => { };
    public bool blockAxisX;
    public bool blockAxisY;
    public bool blockAxisZ;
    /// <summary>
    /// Start is the press point, drag position is the previous frame's point used for deltas, and
    /// end is the latest point used for the click test.
    /// </summary>
    Vector3 mouseDragStartPosition;
    Vector3 mouseDragEndPosition;
    Vector3 mouseDragPosition;
    bool wasClicked;
    bool mouseDragStarted;
    Vector3 elementStartPos;

    public override void OnPointerDown(PointerEventData eventData)
    {
        mouseDragStartPosition = Input.mousePosition;
        mouseDragPosition = mouseDragStartPosition;
        mouseDragEndPosition = mouseDragStartPosition;
        mouseDragStarted = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // A drag that comes back to the press point also counts as a click, as does any press with
        // no recorded movement.
        if (mouseDragStartPosition == mouseDragEndPosition)
        {
            wasClicked = true;
        }
        else
        {
            wasClicked = false;
        }

        OnMouseDragEnded.Invoke();
        mouseDragStarted = false;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // After a drag the base click is skipped, so onClick listeners don't fire.
        if (wasClicked)
        {
            base.OnPointerClick(eventData);
            OnMouseClick.Invoke();
        }
    }

    protected override void Awake()
    {
        // The range centre sits offsetLimit below the starting position, so the start is the upper
        // bound: local x 100 with offsetLimit.x 50 gives centre 50 and range 0 to 100.
        elementStartPos = objectToDrag.transform.localPosition - offsetLimit;
    }

    void Update()
    {
        if (mouseDragStarted)
        {
            mouseDragEndPosition = Input.mousePosition;
            MoveElement();
        }
    }

    void MoveElement()
    {
        // The screen-space mouse delta is added to the world position, while clamping works on the
        // local position.
        var mouseDelta = Input.mousePosition - mouseDragPosition;
        mouseDragPosition = Input.mousePosition;
        if (!blockAxisX)
        {
            objectToDrag.transform.position = objectToDrag.transform.position.AddX(mouseDelta.x);
            // In the example above, a drag to x 130 snaps back to 100 and one to -20 snaps to 0.
            if (objectToDrag.transform.localPosition.x > elementStartPos.x + offsetLimit.x)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeX(elementStartPos.x + offsetLimit
                        .x);
            }

            if (objectToDrag.transform.localPosition.x < elementStartPos.x - offsetLimit.x)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeX(elementStartPos.x - offsetLimit
                        .x);
            }
        }

        if (!blockAxisY)
        {
            objectToDrag.transform.position = objectToDrag.transform.position.AddY(mouseDelta.y);
            if (objectToDrag.transform.localPosition.y > elementStartPos.y + offsetLimit.y)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeY(elementStartPos.y + offsetLimit
                        .y);
            }
            else if (objectToDrag.transform.localPosition.y < elementStartPos.y - offsetLimit.y)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeY(elementStartPos.y - offsetLimit
                        .y);
            }
        }

        if (!blockAxisZ)
        {
            objectToDrag.transform.position = objectToDrag.transform.position.AddZ(mouseDelta.z);
            if (objectToDrag.transform.localPosition.z > elementStartPos.z + offsetLimit.z)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeZ(elementStartPos.z + offsetLimit
                        .z);
            }
            else if (objectToDrag.transform.localPosition.z < elementStartPos.z - offsetLimit.z)
            {
                objectToDrag.transform.localPosition =
                    objectToDrag.transform.localPosition.ChangeZ(elementStartPos.z - offsetLimit
                        .z);
            }
        }
    }
}
