/*
 * Checks the economy's numeric rules through UIReader and UIWriter in a started game. Prices
 * beyond a table keep growing by a fixed factor, engineers come from the session income at reset,
 * income multipliers combine, the upgrade-run tracker logs its runs, and money is formatted with
 * suffixes. Most tests add cash through UIDebug and buy the first building first, so they start at
 * level 1 of building 0. Each expected value is derived in the comment beside it.
 */
using System;
using SpaceClicker_Core;
using Xunit;

/// <summary>
/// The economy rules under J2-J7: costs past a building's table, upgrade prices past theirs,
/// engineers after a reset, the income multipliers, the building-progress tracker, money formatting.
/// </summary>
public class EconomyRulesTests : TestGame
{
    private static UIReader Reader => IdleCoreManager.UIReader;
    private static UIWriter Writer => IdleCoreManager.UIWriter;

    /// <summary>
    /// Adds the cash before buying, so even cash 0 leaves building 0 at level 1, paid from the
    /// start cash.
    /// </summary>
    private static void StartWithFirstBuilding(double cash)
    {
        StartGame();
        IdleCoreManager.UIDebug.AddCash(new Cash(cash));
        Writer.TryUpgradeBuilding(0);
    }

    private static Upgrade NextUpgrade(int targetID, UpgradeType type)
    {
        // Find returns null when no unlocked-next upgrade matches both the target and the type.
        return Reader.GetNextNotUnlockedUpgrades().Find(x => x.TargetID == targetID && x.Type == type);
    }

    [Fact]
    public void BuildingCostsPastTheTableDoubleTheLastCostPerLevel()
    {
        StartWithFirstBuilding(1000000);
        // Inside the table (costs 10, 15, 22, 34, 51) levels cost their entries.
        Assert.Equal(15 + 22 + 34, Reader.GetBuildingUpgradeCost(0, 3).Coins);

        Writer.TryUpgradeBuilding(0, 4);
        Assert.Equal(5, CachedPlayerData.GetBuildingLevel(0));
        // Level 5 used up the table, so level 6 costs 51 × 2 = 102, and the next three together
        // cost 102 + 204 + 408 = 714 = 51 × 14.
        Assert.Equal(51 * 2, Reader.GetBuildingUpgradeCost(0).Coins);
        Assert.Equal(51 * (2 + 4 + 8), Reader.GetBuildingUpgradeCost(0, 3).Coins);

        Writer.TryUpgradeBuilding(0, 2);
        // At level 7, the next level costs 51 × 2³ = 408.
        Assert.Equal(51 * 8, Reader.GetBuildingUpgradeCost(0).Coins);
        // Income and cycle time stay at the table's last level.
        Assert.Equal(8, Reader.GetBuildingIncome(0).Coins);
        Assert.Equal(1, Reader.GetBuildingIncomeTime(0, 7));
    }

    [Fact]
    public void UpgradePricesPastTheirTableGrowFifteenfoldFromTheListsLastCost()
    {
        StartWithFirstBuilding(1e9);
        foreach (double cost in new double[] { 100, 1000, 10000 })
        {
            Upgrade upgrade = NextUpgrade(0, UpgradeType.BuildingIncomeUpgrade);
            // The first three income upgrades follow their table: 100, 1,000 and 10,000.
            Assert.Equal(cost, upgrade.NextLevelCost.Coins);
            Writer.TryBuyUpgrade(upgrade);
        }
        Writer.TryBuyUpgrade(NextUpgrade(0, UpgradeType.CashIncomeUpgrade));
        Writer.TryBuyUpgrade(NextUpgrade(0, UpgradeType.CashIncomeUpgrade));

        // The last cost of the list's last definition (the cash upgrade's 50000) times
        // (target + type * 10 * (world + 1) + 1) times 15 to the owned level.
        Assert.Equal(50000d * 11 * 3375, NextUpgrade(0, UpgradeType.BuildingIncomeUpgrade).NextLevelCost.Coins);
        // The cash upgrade's factor is 21 with two owned levels, so 15² = 225 and 50,000 × 21 ×
        // 225 = 236,250,000.
        Assert.Equal(50000d * 21 * 225, NextUpgrade(0, UpgradeType.CashIncomeUpgrade).NextLevelCost.Coins);
        Assert.Equal(3, NextUpgrade(0, UpgradeType.BuildingIncomeUpgrade).Level);
        var upgrades = Reader.GetNextNotUnlockedUpgrades();
        // The upgrades list must come back sorted by ascending next cost.
        for (int i = 1; i < upgrades.Count; i++)
        {
            Assert.True(upgrades[i - 1].NextLevelCost.Coins <= upgrades[i].NextLevelCost.Coins);
        }
    }

    [Fact]
    public void EngineersAfterAResetFollowTheSessionAgainstTheBestSession()
    {
        StartWithFirstBuilding(0);
        var common = StoredData.CloudData.CommonVariables;
        int resets = common.ResetNumber;
        common.Engineers = 10.5;
        common.SessionIncome = Math.Pow(15, 11);
        common.UserMaxSessionIncome = 0;
        // With no best session yet, a session of 15^11 is worth exactly 100 engineers.
        Assert.Equal(100, Reader.GetEngineersCountAfterReset());

        Writer.TryResetWorld();
        // The 10.5 engineers held plus 100 earned gives 110, so the fractional half is dropped.
        Assert.Equal(110, common.Engineers);
        Assert.Equal(Math.Pow(15, 11), common.UserMaxSessionIncome);
        Assert.Equal(0, common.SessionIncome);
        Assert.Equal(50, Reader.GetCurrentCash().Coins);
        Assert.Equal(0, CachedPlayerData.GetBuildingLevel(0));
        Assert.Equal(resets + 1, common.ResetNumber);

        // A session below the best one: 100 * (session / 15^13)^0.09, floored.
        common.SessionIncome = Math.Pow(15, 11) / 2;
        // Using the formula above, 100 × (1/450)^0.09 ≈ 57.7, which floors to 57, and 110 + 57
        // gives 167; the lower session does not replace the best one.
        Assert.Equal(57, Reader.GetEngineersCountAfterReset());
        Writer.TryResetWorld();
        Assert.Equal(167, common.Engineers);
        Assert.Equal(Math.Pow(15, 11), common.UserMaxSessionIncome);
    }

    [Fact]
    public void IncomeMultipliesUpgradesEngineersTemporaryBoostsAndThePocketBooster()
    {
        StartWithFirstBuilding(100000);
        Writer.TryUpgradeBuilding(1);
        Assert.Equal(2, Reader.GetBuildingIncome(0).Coins);

        Writer.TryBuyUpgrade(NextUpgrade(0, UpgradeType.BuildingIncomeUpgrade));
        // One income upgrade raises building 0's multiplier to 1.5, so 2 × 1.5 = 3.
        Assert.Equal(2 * 1.5, Reader.GetBuildingIncome(0).Coins);
        Assert.Equal(10, Reader.GetBuildingIncome(1).Coins);

        // The cash upgrade adds to every building's upgrade sum.
        Writer.TryBuyUpgrade(NextUpgrade(0, UpgradeType.CashIncomeUpgrade));
        // The cash upgrade raises building 0's sum from 1.5 to 2 and building 1's from 1 to 1.5.
        Assert.Equal(2 * 2, Reader.GetBuildingIncome(0).Coins);
        Assert.Equal(10 * 1.5, Reader.GetBuildingIncome(1).Coins);

        StoredData.CloudData.CommonVariables.Engineers = 10;
        // Ten engineers multiply income by 1.5, giving 4 × 1.5 = 6.
        Assert.Equal(2 * 2 * 1.5, Reader.GetBuildingIncome(0).Coins);

        // Temporary boosts add to one sum of 1: the speed-up 30, the wheel its bonus number.
        Writer.ClaimSpeedUpBonus();
        Assert.Equal(6 * 31, Reader.GetBuildingIncome(0).Coins);
        FortuneWheelBonus wheel = DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier;
        // The wheel multiplier is a shared setting, so it is restored in finally even if an
        // assertion fails.
        try
        {
            DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier = FortuneWheelBonus.X2;
            Writer.ClaimFortuneWheelBonus();
            Assert.Equal(6 * (1 + 30 + 2), Reader.GetBuildingIncome(0).Coins);

            // Each pocket booster level doubles, with or without the temporary boosts.
            StoredData.CloudData.CommonVariables.PremiumCash = 1000000;
            Writer.TryBuyPremiumProduct(PremiumShopProduct.PocketBooster);
            Writer.TryBuyPremiumProduct(PremiumShopProduct.PocketBooster);
            // Two booster levels give ×4, so 6 × 33 × 4 = 792.
            Assert.Equal(6 * 33 * 4, Reader.GetBuildingIncome(0).Coins);
            // With false the temporary boosts are left out: building 0 earns 6 per 1-second cycle,
            // building 1 earns 10 × 1.5 × 1.5 = 22.5 per 2 seconds, and the boosters' ×4 gives 69.
            Assert.Equal((6 / 1.0 + 22.5 / 2) * 4, Reader.GetTotalIncomes(false).Coins);
        }
        finally
        {
            DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier = wheel;
        }
    }

    [Fact]
    public void TheProgressTrackerCountsARunOfUpgradesAndLogsItWhenAnotherBuildingFollows()
    {
        StartGame();
        IdleCoreManager.UIDebug.AddCash(new Cash(50000));
        string output = Run("tap PopUps/Welcome OnBeginButtonClick",
            "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick",
            "tap PopUps/GameStory OnIgnoreButtonClick",
            "tap Screens/Buildings/multiBuyButton OnClick",
            "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick");
        // The tracker holds building,count: the first level plus the multi-buy's ten make 11 for
        // building 0, and nothing is logged while the run goes on.
        Assert.Equal("0,11", DeviceData.BuildingProgressTracker);
        Assert.DoesNotContain("BuildingUpgraded", output);

        Writer.TryUpgradeBuilding(0, 1);
        Assert.Equal("0,12", DeviceData.BuildingProgressTracker);
        output = Run("tap \"Screens/Buildings/waterfall/BuildingItem(Clone)#1\" OnUpgradeButtonClick");
        // Upgrading the second building ends building 0's run, which logs a count of 12 and a
        // level of 12, then starts a new run of 10 for building 1.
        Assert.Contains("labelName=BuildingUpgraded ca4_id=0 ca5_upgradesCount=12 ca6_levelAfterUpgrade=12", output);
        Assert.Equal("1,10", DeviceData.BuildingProgressTracker);
    }

    [Fact]
    public void MoneyShowsThreeDigitsWithTheSuffixOfItsThousandsPower()
    {
        // Each case gives the value, three significant digits, the suffix and the full name; zero
        // has an empty name, while values under a thousand have null.
        var cases = new (double value, string text, string suffix, string name)[]
        {
            (0, "0", "", ""),
            (5, "5.00", "", null),
            (999, "999", "", null),
            (1234, "1.23", "K", "Thousand"),
            (45600, "45.6", "K", "Thousand"),
            (1e6, "1.00", "M", "Million"),
            (2.5e9, "2.50", "B", "Billion"),
            (123e12, "123", "T", "Trillion"),
            (1e15, "1.00", "AA", "Quadrillion"),
            (7.77e18, "7.77", "AB", "Quintillion"),
        };
        foreach (var (value, text, suffix, name) in cases)
        {
            ValueAsString shown = new Cash(value).ValueAsString();
            Assert.Equal((text, suffix, name), (shown.value, shown.suffix, shown.fullName));
        }
    }
}
