/*
 * Debug access to cycle progress: add cash, set or read session income, switch world, and toggle
 * temporary bonuses and their remaining time by ID.
 */
namespace SpaceClicker_Core
{
    public interface CurrentCycleProgressDebug
    {
        void AddCurrentCash(Cash value);
        void SetCurrentSessionIncome(Cash cash);
        Cash GetCurrentSessionIncome();
        void SetCurrentWorldID(int worldID);
        bool IsTemporaryBonusActive(int bonusID);
        void SetTemporaryBonusActive(int bonusID, bool state);
        double GetTemporaryBonusTimeLeft(int bonusID);
        void SetTemporaryBonusTimeLeft(int bonusID, double timeLeft);
    }
}
