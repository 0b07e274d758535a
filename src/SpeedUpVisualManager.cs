/*
 * Animates the speed-up button while the income bonus runs: a clock hand turns and a radial trail
 * fills as bonus time passes. Activation arrives through the static
 * OnSpeedUpBonusActivateButtonClick action, which disables the button and starts the coroutine.
 * When the remaining time reaches zero, the button is re-enabled and the trail is hidden. The
 * coroutine reads the remaining time from the core each frame, so a restart picks up wherever the
 * bonus currently stands.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpVisualManager : MonoBehaviour
{
    [SerializeField] private Image speedUpNormalState;
    [SerializeField] private Image speedUpPressedState;
    [SerializeField] private ButtonWithPressedState speedUpButton;
    [SerializeField] private Button3DClickAnimationController speedUpButtonAC;
    [SerializeField] private Image clockHand;
    [SerializeField] private Image trail;
    private bool isAnimating;

    /// <summary>
    /// It starts with an empty handler, so Invoke never meets a null delegate. Because it is
    /// static, the Awake and OnDestroy pair keeps destroyed instances out of it.
    /// </summary>
    public static Action OnSpeedUpBonusActivateButtonClick = () => { };

    public bool IsAnimating { get => isAnimating; }

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        speedUpNormalState.material = new Material(material);
        speedUpNormalState.material.SetColor("_R", info.SpeedUpButtonNormalBG);
        speedUpNormalState.material.SetColor("_B", info.SpeedUpButtonSecondBG);
        speedUpPressedState.material = new Material(material);
        speedUpPressedState.material.SetColor("_R", info.SpeedUpButtonPressedBG);
        clockHand.color = info.SpeedUpButtonClockHand;
    }

    private void OnEnable()
    {
        DeviceData.SpeedUpButtonDisplayedTime = DateTime.UtcNow;
        DeviceData.SpeedUpDisplayedCount++;

        // Unity stops coroutines when the object is disabled, while isAnimating stays true.
        // Enabling the object again therefore restarts the animation from the current time left.
        if (isAnimating)
            StartCoroutine(SpeedUpBonusActivated());
    }

    void Awake()
    {
        OnSpeedUpBonusActivateButtonClick += OnSpeedUpBonusActivated;
    }

    void OnDestroy()
    {
        OnSpeedUpBonusActivateButtonClick -= OnSpeedUpBonusActivated;
    }

    void Update()
    {
        if (isAnimating)
            speedUpButtonAC.CheckButtonState(false);
    }

    void OnSpeedUpBonusActivated()
    {
        speedUpButton.interactable = false;
        StartCoroutine(SpeedUpBonusActivated());
    }

    void OnSpeedUpAnimationEnd()
    {
        isAnimating = false;
        speedUpButton.interactable = true;
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow;

        trail.gameObject.SetActive(false);
    }

    private IEnumerator SpeedUpBonusActivated()
    {
        float animationTime = (float)DBs.CommonSettings.SpeedUpBonusTime;
        float timeLeft = (float)IdleCoreManager.UIReader.GetSpeedUpBonusTimeLeft();

        isAnimating = true;
        trail.gameObject.SetActive(true);
        trail.fillAmount = 0;

        // If no bonus time is left at the start, the loop is skipped and the animation ends at
        // once.
        while (timeLeft > 0)
        {
            Color destinationTrailColor = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].SpeedUpButtonTrailBG;
            timeLeft = (float)IdleCoreManager.UIReader.GetSpeedUpBonusTimeLeft();

            // For example, with a 60 s bonus and 45 s left: 15 s have elapsed, the angle is -90
            // and normalizedAngle is 0.25. The trail is then a quarter full and a quarter of the
            // way from white to the world's trail color.
            double currentAnimationSecond = animationTime - timeLeft;
            float angle = -360 * (float)(currentAnimationSecond / animationTime);
            float normalizedAngle = -angle / 360f;

            trail.fillAmount = normalizedAngle;
            // From 85% fill on, the color pulses: PingPong over 0.67 plus 0.33 swings the blend
            // between 0.33 and 1.
            if (trail.fillAmount < 0.85f)
                trail.color = Color.Lerp(Color.white, destinationTrailColor, Mathf.Clamp01(normalizedAngle));
            else
                trail.color = Color.Lerp(Color.white, destinationTrailColor, Mathf.PingPong(Time.time, 0.67f) + 0.33f);

            clockHand.transform.eulerAngles = new Vector3(0, 0, angle);

            yield return null;
        }

        OnSpeedUpAnimationEnd();

        yield return null;
    }
}
