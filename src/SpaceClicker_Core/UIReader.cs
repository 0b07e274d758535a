/*
 * Everything the UI reads from the core: cash, total and per-building income, upgrade costs for a
 * count of levels, cycle time and progress, session income, world ID, engineers after reset and
 * premium cash. It also reads the next locked upgrades, bonus state and time left, pocket booster
 * level, the first building's available upgrades, a building's upgrade bonus and whether the
 * second world was seen.
 */
using System.Collections.Generic;

namespace SpaceClicker_Core
{
    public interface UIReader
    {
        Cash GetCurrentCash();
        Cash GetTotalIncomes(bool withTemporaryBoosts = true);
        Cash GetBuildingUpgradeCost(int buildingID, int count = 1);
        Cash GetBuildingIncome(int buildingID);
        double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel);
        double GetBuildingIncomeTime(int buildingID, int buildingLevel);
        Cash GetCurrentSessionIncome();
        int GetCurrentWorldID();
        double GetEngineersCountAfterReset();
        int GetCurrentPremiumCash();
        List<Upgrade> GetNextNotUnlockedUpgrades();
        bool IsFortuneWheelBonusAvtive();
        double GetFortuneWheelBonusTimeleft();
        double GetSpeedUpBonusTimeLeft();
        int GetPocketBoosterLevel();
        int GetWorldFirstBuildingAvailableUpgradesCount();
        int GetBuildingUpgradeBonus(int buildingID);
        bool WasSecondWorldSeen();
    }
}
