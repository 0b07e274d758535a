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
        var read = new PlayerDataFacade(new PlayerData(new PlayerDataReader(json).ReadData()));

        Assert.Equal(1234.5, read.CommonVariables.Cash);
        Assert.Equal(1, read.CommonVariables.WorldID);
        Assert.Equal(new[] { 0, 7, 0 }, read.BuildingsProgressData.Select(x => x.Level));
        Assert.Equal(1, read.BuildingsProgressData[1].ID);
        Assert.Equal((4, UpgradeType.BuildingIncomeUpgrade, 2), (read.UpgradesProgressData[0].TargetID, read.UpgradesProgressData[0].UpgradeType, read.UpgradesProgressData[0].UpgradeLevel));
        Assert.True(read.CommonVariables.TemporaryBoostsData[0].IsActive);
        Assert.Equal(90, read.CommonVariables.TemporaryBoostsData[0].TimeLeft);
    }
}
