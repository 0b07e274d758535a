/*
 * Read-only building economy queries: total income with or without temporary boosts, upgrade cost
 * for a count of levels, per-building income, cycle time and progress, and available upgrades.
 */
namespace SpaceClicker_Core
{
    public interface BuildingsEconomyReader
    {
        Cash GetTotalIncomes(bool withTemporaryBoosts = true);
        Cash GetBuildingUpgradeCost(int buildingID, int count = 1);
        Cash GetBuildingIncome(int buildingID, bool withTemporaryBoosts);
        double GetBuildingIncomeRequiredTime(int buildingID, int buildingLevel);
        double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel);
        int GetBuildingAvailableUpgradesCount(int buildingID);
    }
}
