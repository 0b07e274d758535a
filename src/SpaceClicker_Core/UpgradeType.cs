/*
 * Upgrade kinds: None 0, building income 1, cash income 2, clicker 3.
 */
namespace SpaceClicker_Core
{
    public enum UpgradeType
    {
        None = 0,
        BuildingIncomeUpgrade = 1,
        CashIncomeUpgrade = 2,
        Clicker = 3
    }
}
