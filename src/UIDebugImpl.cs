/*
 * Implements UIDebug by turning each debug call into a call on the CurrentCycleProgressDebug given
 * to the constructor. The speed-up bonus maps to STemporaryBonusType.SpeedUpCollection and the
 * fortune wheel bonus to LuckyWheelCollection, both passed as ints.
 */
using SpaceClicker_Core;

class UIDebugImpl : UIDebug
{
    /// <summary>
    /// Every method goes through this object; a null one makes every call throw.
    /// </summary>
    CurrentCycleProgressDebug currentCycleProgressDebug;

    public UIDebugImpl(CurrentCycleProgressDebug currentCycleProgressDebug)
    {
        this.currentCycleProgressDebug = currentCycleProgressDebug;
    }

    public void AddCash(Cash amount)
    {
        // AddCurrentCash also adds the amount to the session income, so cash added here shows in
        // income once: adding 100 to a session income of 400 makes it 500.
        currentCycleProgressDebug.AddCurrentCash(amount);
    }

    public void SetWorldID(int worldID)
    {
        // Only the world ID is changed here; DebugMethods.GoToWorld raises the UI refresh
        // afterwards.
        currentCycleProgressDebug.SetCurrentWorldID(worldID);
    }

    public void SetSpeedUpBonusActive(bool state)
    {
        currentCycleProgressDebug.SetTemporaryBonusActive((int)STemporaryBonusType.SpeedUpCollection, state);
    }

    public void SetFortuneWheelBonusActive(bool state)
    {
        currentCycleProgressDebug.SetTemporaryBonusActive((int)STemporaryBonusType.LuckyWheelCollection, state);
    }

    public bool IsSpeedUpBonusActive()
    {
        return currentCycleProgressDebug.IsTemporaryBonusActive((int)STemporaryBonusType.SpeedUpCollection);
    }

    public bool IsFortuneWheelBonusActive()
    {
        return currentCycleProgressDebug.IsTemporaryBonusActive((int)STemporaryBonusType.LuckyWheelCollection);
    }

    public double GetSpeedUpBonusTimeLeft()
    {
        return currentCycleProgressDebug.GetTemporaryBonusTimeLeft((int)STemporaryBonusType.SpeedUpCollection);
    }

    public void SetSpeedUpBonustimeLeft(double timeLeft)
    {
        currentCycleProgressDebug.SetTemporaryBonusTimeLeft((int)STemporaryBonusType.SpeedUpCollection, timeLeft);
    }

    public double GetFortuneWheelBonusTimeLeft()
    {
        return currentCycleProgressDebug.GetTemporaryBonusTimeLeft((int)STemporaryBonusType.LuckyWheelCollection);
    }

    public void SetFortuneWheelBonusTimeLeft(double timeLeft)
    {
        currentCycleProgressDebug.SetTemporaryBonusTimeLeft((int)STemporaryBonusType.LuckyWheelCollection, timeLeft);
    }
}
