/*
 * Spawns the core's objects directly instead of starting the whole game, then buys a building
 * through UIWriter and reads the results back through UIReader and CachedPlayerData. One test
 * checks that a purchase subtracts exactly the quoted cost; the other checks that a building the
 * start cash cannot pay for stays at level 0 with cash unchanged.
 */
using SpaceClicker_Core;
using Xunit;

public class EconomyCoreTests : TestGame
{
    private void StartCore()
    {
        Spawn(typeof(PlayerDataSystemBuilder), typeof(PlayerDataSaver), typeof(PlayerDataCloudUploader), typeof(PlayerDataCloudBridge));
        Spawn(typeof(EconomyExperiments), typeof(OnboardingSpeedUpFrequencyExperiment), typeof(OnboardingSpeedUpFrequencyExperiment_V2),
            typeof(StoryNotesDisplayingExperiment), typeof(NotificationExperiment), typeof(NotificationVisualisationExperiment));
        Spawn(typeof(SelbeDor.MicroAnalytics.MicroAnalytics));
        // IdleCoreManager is spawned last, after the data, experiment and analytics objects.
        Spawn(typeof(IdleCoreManager));
    }

    [Fact]
    public void BuyingTheFirstBuildingTakesItsCostFromTheStartCash()
    {
        StartCore();
        double cost = IdleCoreManager.UIReader.GetBuildingUpgradeCost(0).Coins;

        IdleCoreManager.UIWriter.TryUpgradeBuilding(0);

        Assert.Equal(1, CachedPlayerData.GetBuildingLevel(0));
        Assert.Equal(DBs.CommonSettings.StartCash - cost, IdleCoreManager.UIReader.GetCurrentCash().Coins);
    }

    [Fact]
    public void TooLittleCashBuysNothing()
    {
        StartCore();
        double cashBefore = IdleCoreManager.UIReader.GetCurrentCash().Coins;

        // Building 9's price is above the start cash, so the attempt fails without charging
        // anything.
        IdleCoreManager.UIWriter.TryUpgradeBuilding(9);

        Assert.Equal(0, CachedPlayerData.GetBuildingLevel(9));
        Assert.Equal(cashBefore, IdleCoreManager.UIReader.GetCurrentCash().Coins);
    }
}
