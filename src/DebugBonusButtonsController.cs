/*
 * Debug toggles for the speed-up and fortune-wheel bonuses, with each button background green
 * while its bonus is active and red otherwise. A click flips the bonus, sets its time left to zero
 * or to the full configured duration, repaints, and fires the total-incomes-changed event so
 * listeners recompute. Update repaints every frame, so changes made elsewhere also show.
 */
using SpaceClicker_Core;
using UnityEngine;
using UnityEngine.UI;

public class DebugBonusButtonsController : MonoBehaviour
{
    [SerializeField] public Image speedUpButtonBG;
    [SerializeField] public Image spinnerBonusBG;

    //Speed up bonus
    public void OnSpeedUpBonusClick()
    {
        if (DebugMethods.IsSpeedUpBonusActive())
        {
            DebugMethods.SetSpeedUpBonusActive(false);
            DebugMethods.SetSpeedUpBonustimeLeft(0);
        }
        else
        {
            DebugMethods.SetSpeedUpBonusActive(true);
            DebugMethods.SetSpeedUpBonustimeLeft(DBs.CommonSettings.SpeedUpBonusTime);
        }

        Refresh();
        // Fired after the state change so listeners read the new bonus state.
        CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke();
    }

    //Fortune wheel bonus
    public void OnSpinnerBonusClick()
    {
        if (DebugMethods.IsFortuneWheelBonusActive())
        {
            DebugMethods.SetFortuneWheelBonusActive(false);
            DebugMethods.SetFortuneWheelBonusTimeLeft(0);
        }
        else
        {
            // Switching the wheel bonus on always uses the X4 multiplier.
            DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier = FortuneWheelBonus.X4;
            DebugMethods.SetFortuneWheelBonusActive(true);
            DebugMethods.SetFortuneWheelBonusTimeLeft(DBs.CommonSettings.FortuneWheelBonusTime);
        }

        Refresh();
        CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke();
    }

    private void Start()
    {
        Refresh();
    }

    private void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (DebugMethods.IsSpeedUpBonusActive())
        {
            speedUpButtonBG.color = Color.green;
        }
        else
        {
            speedUpButtonBG.color = Color.red;
        }

        if (DebugMethods.IsFortuneWheelBonusActive())
        {
            spinnerBonusBG.color = Color.green;
        }
        else
        {
            spinnerBonusBG.color = Color.red;
        }
    }
}
