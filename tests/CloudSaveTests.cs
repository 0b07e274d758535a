/*
 * Tests the cloud save by seeding cloud-save.json with WriteData, starting the game and driving it
 * with host commands through Run, then reading the file back from disk. The tests cover three
 * cases: a readable snapshot that is adopted at start, a snapshot whose COMMON_VARIABLES cannot be
 * read, and a snapshot that changes on disk between the game's read and its commit. TrySaveToCloud
 * is invoked directly on the player-data object so that each commit happens at a known point.
 */
using System.IO;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>J19: the cloud save through PlayerDataCloudBridge and the saved-games stand-in.</summary>
public class CloudSaveTests : TestGame
{
    private const string PlayerDataSystem = "GlobalInitializer/PlayerDataSystem(Clone)";
    /// <summary>
    /// The tests expect this snapshot's CASH, ENGINEERS and WORLD_ID to be adopted, and its extra
    /// top-level key to survive every commit the game makes.
    /// </summary>
    private const string RicherSnapshot = "{\"COMMON_VARIABLES\": {\"CASH\": \"123456\", \"ENGINEERS\": \"50\", \"WORLD_ID\": \"1\"}, \"OTHER_DEVICE_KEY\": \"7\"}";

    private string CloudSave()
    {
        // Reads the file fresh on each call, so every assertion sees the latest commit; it throws
        // if no commit or seed has written the file.
        return File.ReadAllText(Path.Combine(dataPath, "cloud-save.json"));
    }

    [Fact]
    public void ARicherSnapshotFromAnotherDeviceWinsAtStartAndTheGameCommitsItsOwn()
    {
        // Written before StartGame so the snapshot is already on disk when the game reads its
        // cloud data at start.
        WriteData("cloud-save.json", RicherSnapshot);
        StartGame();

        Assert.Equal(123456, Cash(), 0);
        Assert.Equal(50, StoredData.CloudData.CommonVariables.Engineers);
        // The cached world and engineer counts must follow the adopted snapshot, not just the
        // stored data.
        Assert.Equal((1, 50), (CachedPlayerData.CachedWorldID, CachedPlayerData.CachedEngineersCount));
        Assert.Equal("Red Desert", Screen()["Screens/Buildings/worldNameText"]);

        Run("tap PopUps/Welcome OnBeginButtonClick", "tap " + PlayerDataSystem + " TrySaveToCloud");
        // The committed JSON has no space after the colon, unlike the seeded text, so a match
        // shows the game rewrote the file and carried the other device's key along.
        Assert.Contains("\"OTHER_DEVICE_KEY\":\"7\"", CloudSave());
        Assert.Contains("\"ENGINEERS\":\"50\"", CloudSave());
        Assert.Equal(0, Engine.ExceptionCount);

        // The emptied data is saved; the running core keeps its emptied lists and throws from here on.
        Run("tap " + PlayerDataSystem + " ClearCloudData");
        Assert.Equal("{}", PlayerPrefs.GetString("CLOUD_DATA"));
        // Engineers is compared as a double, which is why the first element is written 0d.
        Assert.Equal((0d, 0, 0), (StoredData.CloudData.CommonVariables.Engineers, StoredData.CloudData.CommonVariables.WorldID, CachedPlayerData.CachedWorldID));
    }

    [Fact]
    public void ASnapshotTheResolverCannotReadLeavesTheGameSavingItsOwnProgress()
    {
        // COMMON_VARIABLES is an array here, not the object the snapshot normally holds.
        WriteData("cloud-save.json", "{\"COMMON_VARIABLES\": []}");
        StartGame();
        // Waiting 1.1 seconds of game time lets the game save on its own, without a forced cloud
        // commit.
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick", "wait 1.1");
        Assert.Contains("\"BUILDINGS_PROGRESS_DATA\":[{\"ID\":\"0\",\"LEVEL\":\"1\"", PlayerPrefs.GetString("CLOUD_DATA"));
    }

    [Fact]
    public void ASnapshotChangedByAnotherDeviceSinceItWasReadIsResolvedBeforeTheCommit()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick");
        // Written after start, so the file no longer matches the snapshot the game read and is
        // about to commit over.
        WriteData("cloud-save.json", RicherSnapshot);

        string output = Run("tap " + PlayerDataSystem + " TrySaveToCloud");

        Assert.Contains("[cloud] conflict", output);
        Assert.Contains("\"ENGINEERS\":\"50\"", CloudSave());
        Assert.Contains("\"OTHER_DEVICE_KEY\":\"7\"", CloudSave());
        Assert.Contains("\"BUILDINGS_PROGRESS_DATA\":[{\"ID\":\"0\",\"LEVEL\":\"1\"", CloudSave());
        // The merge puts the other device's 50 engineers in the file, but the running game's own
        // engineers stay 0.
        Assert.Equal(0, StoredData.CloudData.CommonVariables.Engineers);

        // The file now holds what the game last wrote, so this commit finds no conflict and the
        // game's 0 engineers replace the 50.
        output = Run("tap " + PlayerDataSystem + " TrySaveToCloud");
        Assert.DoesNotContain("conflict", output);
        Assert.Contains("\"ENGINEERS\":\"0\"", CloudSave());
    }
}
