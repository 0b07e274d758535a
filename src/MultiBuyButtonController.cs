/*
 * Shows and cycles the multi-buy multiplier stored in DeviceData and announces each change through
 * OnMultiBuyMultiplierChangedAction. A click moves to the next enum value and wraps to X1 after
 * the last one. When the world changes, world 0 resets to X1. Any other world picks the largest of
 * X50, X25 or X10 that the core's affordable upgrade count for the first building reaches, or X1
 * if none. Awake and OnDestroy add and remove the world-change handler.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class MultiBuyButtonController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI multiBuyButtonText;

    [SerializeField]
    private Image multiBuyButtonNormalBG;
    [SerializeField]
    private Image multiBuyButtonPressedBG;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        // The label is set from DeviceData before the colors, so it is correct even if no click or
        // world change has happened yet.
        RefreshMultiBuyText();
        multiBuyButtonNormalBG.material = new Material(material);
        multiBuyButtonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        multiBuyButtonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        multiBuyButtonPressedBG.color = info.UpgradeButtonPressedBG;
        multiBuyButtonText.color = info.TextsColor;
    }

    public void OnClick()
    {
        MultiBuyMultiplier multiBuyMultiplierType = DeviceData.CurrentMultiBuyMultiplier;
        // This relies on the enum values running 0 up to count minus 1. With four names, value 3
        // wraps to X1 and value 1 becomes 2.
        if ((int)multiBuyMultiplierType == GetMultiBuyMultipliersCount() - 1)
        {
            DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
        }
        else
        {
            DeviceData.CurrentMultiBuyMultiplier = multiBuyMultiplierType + 1;
        }

        RefreshMultiBuyText();
        // Listeners are notified only after DeviceData and the label are updated.
        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction.Invoke();
    }

    private void Awake()
    {
        CoreEventsUnityImpl.OnWorldChangedAction += OnWorldChanged;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnWorldChangedAction -= OnWorldChanged;
    }

    private void RefreshMultiBuyText()
    {
        // The label is the enum member's name, e.g. "X10".
        multiBuyButtonText.text = DeviceData.CurrentMultiBuyMultiplier.ToString();
    }

    private int GetMultiBuyMultipliersCount()
    {
        return System.Enum.GetNames(typeof(MultiBuyMultiplier)).Length;
    }

    private void OnWorldChanged(int worldID)
    {
        if (worldID == 0)
        {
            DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
        }
        else
        {
            // The value is checked from the highest threshold down. For example, 30 fails the 50
            // check and passes the 25 check, giving X25, and 9 falls through to X1.
            int maximalNumberOfLevelsAffordable = IdleCoreManager.UIReader.GetWorldFirstBuildingAvailableUpgradesCount();
            if (maximalNumberOfLevelsAffordable >= 50)
            {
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X50;
            }
            else if (maximalNumberOfLevelsAffordable >= 25)
            {
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X25;
            }
            else if (maximalNumberOfLevelsAffordable >= 10)
            {
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X10;
            }
            else
            {
                DeviceData.CurrentMultiBuyMultiplier = MultiBuyMultiplier.X1;
            }
        }

        RefreshMultiBuyText();
        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction.Invoke();
    }
}
