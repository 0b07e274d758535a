/*
 * Reads and writes what income calculation needs: adding cash, the last time income was computed,
 * each building's cycle progress, and the active state and remaining time of temporary bonuses by
 * ID.
 */
using System;

namespace SpaceClicker_Core
{
    public interface CashIncomeManagement
    {
        void AddCurrentCash(Cash value);
        void SetLastTimeIncomeCalculated(DateTime time);
        DateTime GetLastTimeIncomeCalculated();
        void SetBuildingIncomeProgress(int buildingID, double value);
        double GetBuildingIncomeProgress(int buildingID);
        bool IsTemporaryBonusActive(int bonusID);
        void SetTemporaryBonusActive(int bonusID, bool state);
        void SetTemporaryBonusTimeLeft(int bonusID, double timeLeft);
        double GetTemporaryBonusTimeLeft(int bonusID);
    }
}
