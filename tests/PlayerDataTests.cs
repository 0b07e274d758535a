/*
 * Exercises the player data model directly. Values set through a PlayerDataFacadeMain are
 * serialized with ToString and read back through PlayerDataReader into a separate
 * PlayerDataFacade. Nested example classes and their lists round-trip through SimpleJSON.
 * PlayerDataConflictResolver picks between two saved copies. Copy builds each such copy straight
 * from JSON text, which is how the resolver cases set engineers, world, list lengths and cash.
 */
using System.Linq;
using SpaceClicker_Core;
using Xunit;

public class PlayerDataTests : TestGame
{
    [Fact]
    public void ValuesSetThroughTheFacadeComeBackFromTheSavedJson()
    {
        var facade = new PlayerDataFacadeMain(new PlayerData(new PlayerDataContainer()));
        var buildings = new PlayerDataList<BuildingProgressData>();
        // The list is attached to the facade before any item is added, and the read-back shows
        // that changes made afterwards, such as Level 7, still reach the saved JSON.
        facade.BuildingsProgressData = buildings;
        for (int i = 0; i < 3; i++)
        {
            buildings.Add(new BuildingProgressData { ID = i });
        }
        buildings[1].Level = 7;
        var upgrades = new PlayerDataList<UpgradeProgressData>();
        facade.UpgradesProgressData = upgrades;
        upgrades.Add(new UpgradeProgressData { TargetID = 4, UpgradeType = UpgradeType.BuildingIncomeUpgrade });
        upgrades[0].UpgradeLevel = 2;
        facade.CommonVariables.Cash = 1234.5;
        facade.CommonVariables.WorldID = 1;
        facade.CommonVariables.TemporaryBoostsData.Add(new TemporaryBoostData(0));
        facade.CommonVariables.TemporaryBoostsData[0].IsActive = true;
        facade.CommonVariables.TemporaryBoostsData[0].TimeLeft = 90;

        string json = facade.PlayerData.Data.ToString();
        // The JSON is read into a fresh PlayerData, so nothing is shared with the object that
        // wrote it.
        var read = new PlayerDataFacade(new PlayerData(new PlayerDataReader(json).ReadData()));

        Assert.Equal(1234.5, read.CommonVariables.Cash);
        Assert.Equal(1, read.CommonVariables.WorldID);
        // Levels that were never set read back as 0, and the list keeps its order.
        Assert.Equal(new[] { 0, 7, 0 }, read.BuildingsProgressData.Select(x => x.Level));
        Assert.Equal(1, read.BuildingsProgressData[1].ID);
        // One tuple comparison checks the upgrade's target, type and level together.
        Assert.Equal((4, UpgradeType.BuildingIncomeUpgrade, 2), (read.UpgradesProgressData[0].TargetID, read.UpgradesProgressData[0].UpgradeType, read.UpgradesProgressData[0].UpgradeLevel));
        Assert.True(read.CommonVariables.TemporaryBoostsData[0].IsActive);
        Assert.Equal(90, read.CommonVariables.TemporaryBoostsData[0].TimeLeft);
    }

    [Fact]
    public void NestedExampleClassesAndListsKeepEveryValueThroughJson()
    {
        // a read that fails (a list of a type the library does not take) leaves later changes counted
        Assert.ThrowsAny<System.Exception>(() => new PlayerDataList<decimal>(SimpleJSON.JSONNode.Parse("[\"1\"]"), "L"));

        var a = new ExampleClassA();
        a.B = 5;
        a.C = "see";
        a.E = "ee";
        // A new ExampleClassA's D already holds two items, as the three read back below show; the
        // third item is added here.
        a.D[1].A = true;
        a.D[1].C.B = 42;
        a.D.Add(new ExampleClassB());
        a.D[2].B = 9;
        a.F.Add(3);
        a.F.Add(4);
        a.G.B = 8;
        a.G.C.A = true;

        // Reading takes the parsed node and the key "A".
        var read = new ExampleClassA(SimpleJSON.JSONNode.Parse(a.ToString()), "A");

        Assert.Equal((5, "see", "ee"), (read.B, read.C, read.E));
        Assert.Equal(new[] { (false, 0), (true, 1), (false, 9) }, read.D.Select(x => (x.A, x.B)));
        // Values that were not set here are compared with the writer's own, so the test holds
        // whatever defaults the classes give.
        Assert.Equal(new[] { a.D[0].C.B, 42, a.D[2].C.B }, read.D.Select(x => x.C.B));
        Assert.Equal(new[] { 3, 4 }, read.F);
        Assert.Equal((8, true, a.G.C.B), (read.G.B, read.G.C.A, read.G.C.B));
    }

    /// <summary>
    /// Every number is written as a JSON string, and extra is spliced into COMMON_VARIABLES after
    /// CASH, so it has to start with a comma.
    /// </summary>
    private static PlayerDataFacade Copy(string engineers, string world, int buildings, int upgrades, string cash, string extra = "")
    {
        string json = "{\"COMMON_VARIABLES\": {\"ENGINEERS\": \"" + engineers + "\", \"WORLD_ID\": \"" + world + "\", \"CASH\": \"" + cash + "\"" + extra + "}, " +
            "\"BUILDINGS_PROGRESS_DATA\": [" + string.Join(", ", Enumerable.Repeat("{\"ID\": \"0\"}", buildings)) + "], " +
            "\"UPGRADES_PROGRESS_DATA\": [" + string.Join(", ", Enumerable.Repeat("{\"TARGET_ID\": \"0\"}", upgrades)) + "]}";
        return new PlayerDataFacade(new PlayerData(new PlayerDataReader(json).ReadData()));
    }

    [Fact]
    public void TheConflictResolverPicksTheRicherCopyByEngineersWorldBuildingsUpgradesThenCashAndMergesUnknownKeys()
    {
        // Each case is (older, newer, olderWins). Case 1 wins on engineers, 5 against 3, despite
        // its lower world. Case 2 ties engineers and loses on world. Case 3 wins on buildings, 2
        // against 1. Case 4 loses on upgrades. Case 5 wins on cash, 9 against 1. A full tie goes
        // to newer.
        var cases = new[]
        {
            (Copy("5", "0", 1, 1, "1"), Copy("3", "1", 2, 2, "9"), true),
            (Copy("3", "0", 2, 2, "9"), Copy("3", "1", 1, 1, "1"), false),
            (Copy("3", "1", 2, 1, "1"), Copy("3", "1", 1, 2, "9"), true),
            (Copy("3", "1", 2, 1, "9"), Copy("3", "1", 2, 2, "1"), false),
            (Copy("3", "1", 2, 2, "9"), Copy("3", "1", 2, 2, "1"), true),
            (Copy("3", "1", 2, 2, "9"), Copy("3", "1", 2, 2, "9"), false)
        };
        foreach (var (older, newer, olderWins) in cases)
        {
            var result = PlayerDataConflictResolver.Resolve(older, newer, new PlayerDataFacade(new PlayerData(new PlayerDataContainer())));
            // Assert.Same shows that the resolver returns one of the given objects itself.
            Assert.Same(olderWins ? older : newer, result);
        }

        var richer = Copy("5", "0", 1, 1, "1");
        // The older copy carries FUTURE_KEY and the newer one is richer; the result keeps the
        // richer copy's 5 engineers and also holds the unknown key.
        var merged = PlayerDataConflictResolver.Resolve(Copy("3", "1", 1, 1, "1", ", \"FUTURE_KEY\": \"7\""), richer, richer);
        Assert.Contains("\"FUTURE_KEY\":\"7\"", merged.CommonVariables.ToString());
        Assert.Equal(5, merged.CommonVariables.Engineers);
    }
}
