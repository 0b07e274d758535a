/*
 * Economy formulas by building ID and level: cycle time, cost of count upgrades, income and
 * available upgrades.
 */
namespace SpaceClicker_Core
{
    public interface EconomyDefinitions
    {
        double GetBuildingIncomeTime(int buildingID, int level);
        Cash GetBuildingUpgradeCost(int buildingID, int level, int count = 1);
        Cash GetBuildingIncome(int buildingID, int level);
        int GetBuildingAvailableUpgradesCount(int buildingID);
    }
}
