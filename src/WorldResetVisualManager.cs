/*
 * Reset screen that recomputes, every frame, the player's engineers, the engineers a reset would
 * add and their bonuses. It writes these as text and enables the reset buttons when the gain is
 * large enough. The video button follows the normal button's Interactable state. A reminder
 * animation replays, once the configured delay has passed since its last end, while
 * CheckActionAvailability finds the gain worth a reset. RefreshVisual styles the panel and buttons
 * for a world and runs apart from the per-frame update.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class WorldResetVisualManager : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI engineersCountText = null;
    [SerializeField] TextMeshProUGUI engineersBonusText = null;
    [SerializeField] TextMeshProUGUI engineersCountAfterResetText = null;
    [SerializeField] TextMeshProUGUI engineersBonusAfterResetText = null;
    [SerializeField] RotationAnimation actionAnimation = null;
    [SerializeField] Image worldResetScreenPanelBG = null;
    [SerializeField] Image engineersResetIcon = null;
    [SerializeField] ResetWorldButtonController normalResetWorldButton = null;
    [SerializeField] ResetWorldButtonController videoResetWorldButton = null;
    [SerializeField] TextMeshProUGUI videoResetWorldButtonText = null;

    bool actionAvailable = false;
    /// <summary>
    /// Its default value makes the first reminder due at once.
    /// </summary>
    System.DateTime lastActionAnimationTime;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        engineersResetIcon.sprite = info.EngineersResetIcon;
        normalResetWorldButton.RefreshVisual(info, material);
        videoResetWorldButton.RefreshVisual(info, material);
        worldResetScreenPanelBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].ScreenPanelBG;

        videoResetWorldButtonText.color = info.TextsColor;
        // The text color decides the video icon: white text gets the white sprite tag, any other
        // color gets the black one.
        if (videoResetWorldButtonText.color == Color.white)
        {
            videoResetWorldButtonText.text = "+20% RESET <sprite name=\"video_icon_white\">";
        }
        else
        {
            videoResetWorldButtonText.text = "+20% RESET <sprite name=\"video_icon_black\">";
        }
    }

    void Awake()
    {
        actionAnimation.OnAnimationEnd += OnActionAnimationEnd;
    }

    void OnDestroy()
    {
        actionAnimation.OnAnimationEnd -= OnActionAnimationEnd;
    }

    void Update()
    {
        Refresh();

        if (actionAvailable)
        {
            TryDisplayActionReminder();
        }
    }

    private void Refresh()
    {
        double engineersCount = CachedPlayerData.CachedEngineersCount;
        // The projected gain is truncated to whole engineers before any comparison or display.
        double engineersToAddAfterReset = (int)IdleCoreManager.UIReader.GetEngineersCountAfterReset();

        CheckActionAvailability(engineersCount, engineersToAddAfterReset);

        // The cast applies only to engineersCount. With 200 engineers the threshold is 20, so at
        // least 21 new engineers enable the button.
        normalResetWorldButton.Refresh((int)engineersToAddAfterReset > (int)engineersCount * 0.1f);
        // Reads the normal button's state after its Refresh, so these two calls must stay in this
        // order.
        videoResetWorldButton.Refresh(normalResetWorldButton.Interactable);

        Cash engineersCountCash = new Cash(engineersCount);
        engineersCountText.text = string.Format("{0}{1} {2}", "ENGINEERS COUNT: ", engineersCountCash.ValueAsString().value, engineersCountCash.ValueAsString().suffix);

        // Shown as a percentage: engineers times BonusPerEngineer times 100.
        engineersCountCash = new Cash(engineersCount * DBs.CommonSettings.BonusPerEngineer * 100d);
        engineersBonusText.text = string.Format("{0}{1}{2} %", "ENGINEERS BONUS: ", engineersCountCash.ValueAsString().value, engineersCountCash.ValueAsString().suffix);

        engineersCountCash = new Cash(engineersToAddAfterReset);
        engineersCountAfterResetText.text = string.Format("{0}+{1} {2}", "ENGINEERS COUNT AFTER RESET: ", engineersCountCash.ValueAsString().value, engineersCountCash.ValueAsString().suffix);

        engineersCountCash = new Cash(engineersToAddAfterReset * DBs.CommonSettings.BonusPerEngineer * 100d);
        engineersBonusAfterResetText.text = string.Format("{0}+{1}{2} %", "ENGINEERS BONUS AFTER RESET: ", engineersCountCash.ValueAsString().value, engineersCountCash.ValueAsString().suffix);
    }

    void TryDisplayActionReminder()
    {
        if ((System.DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations)
        {
            actionAnimation.StartAnimation();
        }
    }

    void OnActionAnimationEnd()
    {
        lastActionAnimationTime = System.DateTime.UtcNow;
    }

    void CheckActionAvailability(double engineersCount, double engineersToAddAfterReset)
    {
        // With engineers already present, the gain must reach RecommendedEngineersPercentToReset
        // of the current count and be above zero. With none, at least 40 new engineers are needed.
        if (engineersCount != 0f)
        {
            if (engineersToAddAfterReset >= (engineersCount * DBs.CommonSettings.RecommendedEngineersPercentToReset) && engineersToAddAfterReset > 0f)
            {
                actionAvailable = true;
            }
            else
            {
                actionAvailable = false;
            }
        }
        else if (engineersToAddAfterReset >= 40d)
        {
            actionAvailable = true;
        }
        else
        {
            actionAvailable = false;
        }
    }
}
