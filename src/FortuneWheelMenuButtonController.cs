/*
 * Shows the fortune-wheel bonus badge on a menu button while that bonus is active. Init must be
 * called first: it records the bonus label's starting height, subscribes Refresh to total-income
 * changes and runs it once. Refresh toggles the time-left and bonus objects and sets the
 * multiplier text. Each frame, RefreshVisual recolours from the current world's visuals and
 * rewrites the countdown while the bonus is active.
 */
using System;
using SpaceClicker_Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelMenuButtonController : MonoBehaviour
{
    [SerializeField] private GameObject timeLeft;
    [SerializeField] private GameObject currentBonus;
    [SerializeField] private Image timeleftBG;

    private const float currentBonusOffset = 10F;

    private float currentBonusStartLocalPosY;

    public void Init()
    {
        currentBonusStartLocalPosY = currentBonus.transform.localPosition.y;
        CoreEventsUnityImpl.OnTotalIncomesChangedAction += Refresh;
        Refresh();
    }

    private void OnDestroy()
    {
        // Unsubscribes so the static event stops calling into a destroyed button.
        CoreEventsUnityImpl.OnTotalIncomesChangedAction -= Refresh;
    }

    private void Update()
    {
        RefreshVisual();
    }

    private void RefreshVisual()
    {
        if (IdleCoreManager.UIReader.IsFortuneWheelBonusAvtive())
        {
            timeleftBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].MenuBarSecondBG;
            double timeLeftSeconds = IdleCoreManager.UIReader.GetFortuneWheelBonusTimeleft();
            var t = TimeSpan.FromSeconds(timeLeftSeconds);
            // Only hours and minutes are shown: 5400 seconds gives "1H 30M", and whole days are
            // dropped, so 25 hours shows "1H 0M".
            timeLeft.GetComponentInChildren<TextMeshProUGUI>().text = string.Format("{0}H {1}M", t.Hours, t.Minutes);
            // The bonus text takes the same colour as the time-left background.
            currentBonus.GetComponent<Text>().color = timeleftBG.color;
        }
    }

    private void Refresh()
    {
        timeLeft.SetActive(IdleCoreManager.UIReader.IsFortuneWheelBonusAvtive());
        // The bonus label follows the time-left object's visibility.
        currentBonus.SetActive(timeLeft.activeSelf);
        currentBonus.GetComponent<Text>().text = DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier.ToString();
    }
}
