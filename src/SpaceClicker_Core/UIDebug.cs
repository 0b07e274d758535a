/*
 * Debug controls: add cash, set the world, switch the speed-up and fortune wheel bonuses on or
 * off, and read or set their remaining time.
 */
namespace SpaceClicker_Core
{
    public interface UIDebug
    {
        void AddCash(Cash amount);
        void SetWorldID(int worldID);
        void SetSpeedUpBonusActive(bool state);
        void SetFortuneWheelBonusActive(bool state);
        bool IsSpeedUpBonusActive();
        bool IsFortuneWheelBonusActive();
        double GetSpeedUpBonusTimeLeft();
        void SetSpeedUpBonustimeLeft(double timeLeft);
        double GetFortuneWheelBonusTimeLeft();
        void SetFortuneWheelBonusTimeLeft(double timeLeft);
    }
}
