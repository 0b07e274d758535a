/*
 * Gives a 3D-style button a pressed or released look by toggling its normal and pressed state
 * objects and lowering an optional onButtonObject by onButtonObjectOffset. Update mirrors
 * ButtonWithPressedState.Pressed every frame, and CheckButtonState lets the owner force a state.
 * alreadyPressed makes each transition run once. A release only restores the normal look while the
 * button is interactable, so a disabled button stays pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button3DClickAnimationController : MonoBehaviour
{
    [SerializeField]
    private ButtonWithPressedState button;
    [SerializeField]
    private GameObject normalState;
    [SerializeField]
    private GameObject pressedState;
    [SerializeField]
    private GameObject onButtonObject;
    [SerializeField]
    private bool ignoreAwake;

    /// <summary>
    /// The pressed Y is the released Y minus this offset: with a released Y of 0 and an offset of
    /// 10, the pressed Y is -10.
    /// </summary>
    [SerializeField] private float onButtonObjectOffset = 10;
    private float onButtonObjectPressLocalPosY;
    private float onButtonObjectReleaseLocalPosY;

    private Material material;
    private bool alreadyPressed;

    public bool Interactable => button.interactable;
    public ButtonWithPressedState Button { get => button; }
    public Material Material { get => material; set => material = value; }

    /// <summary>
    /// Setting alreadyPressed to the opposite state first forces the following action to run even
    /// if the flag already matched.
    /// </summary>
    public void CheckButtonState(bool interactable)
    {
        button.interactable = interactable;
        if (interactable)
        {
            alreadyPressed = true;
            ButtonReleaseAction();
        }
        else
        {
            alreadyPressed = false;
            ButtonPressAction();
        }
    }

    /// <summary>
    /// Re-captures the positions. This is needed when ignoreAwake skips the capture in Awake.
    /// </summary>
    public void Init()
    {
        if (this.onButtonObject != null)
        {
            onButtonObjectReleaseLocalPosY = onButtonObject.transform.localPosition.y;
            onButtonObjectPressLocalPosY = onButtonObject.transform.localPosition.y - onButtonObjectOffset;
        }
    }

    #region UnityMethods

    private void Awake()
    {
        if (this.onButtonObject != null && !ignoreAwake)
        {
            onButtonObjectReleaseLocalPosY = onButtonObject.transform.localPosition.y;
            onButtonObjectPressLocalPosY = onButtonObject.transform.localPosition.y - onButtonObjectOffset;
        }
    }

    private void Update()
    {
        if (button.Pressed)
        {
            ButtonPressAction();
        }
        else
        {
            ButtonReleaseAction();
        }
    }

    #endregion

    public void ButtonPressAction()
    {
        if (!alreadyPressed)
        {
            alreadyPressed = true;

            normalState.gameObject.SetActive(false);
            pressedState.gameObject.SetActive(true);

            if (this.onButtonObject != null)
            {
                onButtonObject.transform.localPosition = this.onButtonObject.transform.localPosition.ChangeY(onButtonObjectPressLocalPosY);
            }
        }
    }

    public void ButtonReleaseAction()
    {
        if (alreadyPressed)
        {
            alreadyPressed = false;

            // A non-interactable button clears the flag but keeps its pressed look, so later
            // releases leave it pressed.
            if (button.interactable)
            {
                normalState.gameObject.SetActive(true);
                pressedState.gameObject.SetActive(false);

                if (this.onButtonObject != null)
                {
                    onButtonObject.transform.localPosition = this.onButtonObject.transform.localPosition.ChangeY(onButtonObjectReleaseLocalPosY);
                }
            }
        }
    }
}
