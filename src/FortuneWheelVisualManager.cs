/*
 * Colors the fortune wheel screen and shows a repeating reminder animation while the wheel bonus
 * is not active. RefreshVisual recolors the multiplier items, the arrow, the panel and the spin
 * button. Each frame, Update checks with the core whether the bonus is active. When it is not,
 * Update starts the reminder animation once the configured delay has passed since the animation
 * last ended. Awake subscribes to the animation's end event and OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;
using TMPro;

public class FortuneWheelVisualManager : MonoBehaviour
{
    [SerializeField]
    private List<VisualMultiplier> fortuneWheelVisualItems;

    [SerializeField]
    private Image arrow;

    [SerializeField]
    private Image spinButtonNormalBG;
    [SerializeField]
    private Image spinButtonPressedBG;
    [SerializeField]
    private TextMeshProUGUI spinButtonText;

    [SerializeField]
    private RotationAnimation actionAnimation;

    [SerializeField]
    private Image fortuneWheelScreenPanelBG;

    /// <summary>
    /// Recomputed every frame by CheckActionAvailability.
    /// </summary>
    private bool actionAvailable = false;
    /// <summary>
    /// This starts as default(DateTime), so the first check after the bonus becomes inactive passes
    /// at once.
    /// </summary>
    private DateTime lastActionAnimationTime;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        foreach(var item in fortuneWheelVisualItems)
        {
            item.RefreshVisual();
        }

        // The arrow color comes from the cached world's entry, not from the info parameter.
        arrow.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].FortuneWheelArrow;

        fortuneWheelScreenPanelBG.color = info.ScreenPanelBG;

        // No copy is made here, so the _R and _B colors are set on the material object that was
        // passed in.
        spinButtonNormalBG.material = material;
        spinButtonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        spinButtonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        spinButtonPressedBG.color = info.UpgradeButtonPressedBG;
        spinButtonText.color = info.TextsColor;
    }

    private void Awake()
    {
        actionAnimation.OnAnimationEnd += OnActionAnimationEnd;
    }

    private void OnDestroy()
    {
        actionAnimation.OnAnimationEnd -= OnActionAnimationEnd;
    }

    void Update()
    {
        CheckActionAvailability();

        if (actionAvailable)
        {
            TryDisplayActionReminder();
        }
    }

    private void TryDisplayActionReminder()
    {
        // This is checked each frame, and StartAnimation is called on every frame until
        // OnActionAnimationEnd stamps a new time.
        if ((DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations)
        {
            actionAnimation.StartAnimation(null);
        }
    }

    private void OnActionAnimationEnd()
    {
        lastActionAnimationTime = DateTime.UtcNow;
    }

    private void CheckActionAvailability()
    {
        // The reminder shows only while the core reports that the wheel bonus is not active.
        if(IdleCoreManager.UIReader.IsFortuneWheelBonusAvtive())
        {
            actionAvailable = false;
            return;
        }

        actionAvailable = true;
    }
}
