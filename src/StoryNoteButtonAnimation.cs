/*
 * Holds inspector references to a 3D click animation controller, normal and pressed state objects
 * and an object on the button, along with a 10-unit offset and a 5-second delay value.
 */
using UnityEngine;

public class StoryNoteButtonAnimation : MonoBehaviour
{
    [SerializeField] private Button3DClickAnimationController button3dAC;
    [SerializeField] private GameObject normalState;
    [SerializeField] private GameObject pressedState;
    [SerializeField] private GameObject onButtonObject;
    [SerializeField] private float onButtonObjectOffset = 10f;

    private float onButtonObjectPressLocalPosY;
    private float onButtonObjectReleaseLocalPosY;

    private float delayBetweenAnimations = 5f;
}
