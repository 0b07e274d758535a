/*
 * Plays the idle game through tap commands on scene paths, then checks screen texts, cash and core
 * state read through IdleCoreManager after each step. The helpers build those paths and commands.
 * AddCash goes straight to the core's debug interface, so a test can afford purchases at once.
 * Each test ends by requiring Engine.ExceptionCount to be zero, so any exception the engine
 * counted during the test fails it.
 */
using EngineStandIn;
using SpaceClicker_Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J2-J7 and J14: buildings, idle income, multi-buy, upgrades, next world, world reset, tabs.
/// </summary>
public class BuildingsWorldsTabsTests : TestGame
{
    /// <summary>
    /// Each tap moves the multi-buy amount on: X1 to X10, then X25, then X50, then back to X1, as
    /// J4 checks.
    /// </summary>
    private const string MultiBuy = "tap Screens/Buildings/multiBuyButton OnClick";

    /// <summary>
    /// Index 0 gives ".../BuildingItem(Clone)" and index 2 gives ".../BuildingItem(Clone)#2"; only
    /// the first clone carries no suffix.
    /// </summary>
    private static string Building(int index)
    {
        return "Screens/Buildings/waterfall/BuildingItem(Clone)" + (index > 0 ? "#" + index : "");
    }

    /// <summary>
    /// The path is quoted inside the command, as is every (Clone) path in these commands.
    /// </summary>
    private static string Buy(int index)
    {
        return "tap \"" + Building(index) + "\" OnUpgradeButtonClick";
    }

    private static string Upgrade(int index)
    {
        return "Screens/Upgrades/waterfall/UpgradeItem(Clone)" + (index > 0 ? "#" + index : "");
    }

    private static void AddCash(double amount)
    {
        IdleCoreManager.UIDebug.AddCash(new Cash(amount));
    }

    /// <summary>
    /// Engine.Find gives null for a path that does not exist (J6 asserts it), so Active throws for
    /// such a path instead of returning false.
    /// </summary>
    private static bool Active(string path)
    {
        return Engine.Find(path).activeSelf;
    }

    /// <summary>Starts a first run, closes the welcome and buys building 0 (its story closed).</summary>
    private static void StartWithFirstBuilding()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", Buy(0), "tap PopUps/GameStory OnIgnoreButtonClick");
    }

    [Fact]
    public void J2_BuyingBuildingsShowsLevelsCostsIncomesAndStories()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", Buy(0));
        var screen = Screen();
        Assert.Equal("1", screen[Building(0) + "/levelText"]);
        Assert.StartsWith("15.0 ", screen[Building(0) + "/upgradeCostText"]);
        Assert.StartsWith("2.00 ", screen[Building(0) + "/incomeText"]);
        Assert.InRange(Cash(), 40, 42);
        Assert.Equal("Green Balloon", screen["PopUps/GameStory/titleText"]);
        Assert.Equal("Story note of the green balloon.", screen["PopUps/GameStory/storyNote"]);

        Run("tap PopUps/GameStory OnIgnoreButtonClick", Buy(0));
        screen = Screen();
        Assert.False(Active("PopUps/GameStory"));
        Assert.Equal("2", screen[Building(0) + "/levelText"]);
        Assert.StartsWith("22.0 ", screen[Building(0) + "/upgradeCostText"]);
        Assert.StartsWith("4.00 ", screen[Building(0) + "/incomeText"]);
        // The second level cost the 15.0 shown above, so cash falls from 40–42 to 25–27. The top
        // of the range allows up to 2 more from income.
        Assert.InRange(Cash(), 25, 29);

        AddCash(100);
        double cash = Cash();
        Run(Buy(1));
        screen = Screen();
        Assert.Equal("1", screen[Building(1) + "/levelText"]);
        Assert.Equal("Green Glider", screen[Building(1) + "/nameText"]);
        Assert.Equal("Green Glider", screen["PopUps/GameStory/titleText"]);
        Assert.InRange(cash - Cash(), 56, 60);

        // The story note button shows a bought building's story again, and nothing for one never bought.
        Run("tap PopUps/GameStory OnIgnoreButtonClick", "tap \"" + Building(2) + "\" TryDisplayBuildingStoryNote");
        Assert.False(Active("PopUps/GameStory"));
        Run("tap \"" + Building(0) + "\" TryDisplayBuildingStoryNote");
        Assert.Equal("Green Balloon", Screen()["PopUps/GameStory/titleText"]);

        cash = Cash();
        // Building 9 is not bought with the cash at hand: its level stays 0 and cash does not
        // drop.
        Run("tap PopUps/GameStory OnIgnoreButtonClick", Buy(9));
        Assert.Equal("0", Screen()[Building(9) + "/levelText"]);
        Assert.True(Cash() >= cash);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J3_OwnedBuildingsEarnTheirIncomeEachCycle()
    {
        StartWithFirstBuilding();
        AddCash(60);
        Run(Buy(1), "tap PopUps/GameStory OnIgnoreButtonClick");
        // Worked total: 2 / 1.0 + 10 / 2.0 = 7, which is each building's income over its cycle
        // length.
        Assert.Equal(2 / 1.0 + 10 / 2.0, IdleCoreManager.UIReader.GetTotalIncomes().Coins);
        double cash = Cash();

        Run("wait 2.5");
        // In 2.5 s, building 0 finishes at least two 1 s cycles (2 × 2) and building 1 finishes
        // one 2 s cycle (10), so at least 14 is earned.
        Assert.True(Cash() - cash >= 2 * 2 + 10);
        // Building 1 is partway into its next cycle, so the fill must be above 0. Image clamps
        // fillAmount to 0..1.
        float fill = Engine.Find(Building(1) + "/incomeBarImageFill").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.001f, 1f);

        AddCash(1500000);
        Run("wait 0.1");
        // The doubled backslash makes the expected text hold a backslash and an n, not a line
        // break. 1,500,000 plus the coins already held still rounds to 1.50 Million.
        Assert.Equal("1.50\\n<size=33>Million</size>", Screen()["HUD/TopMenu/coinsText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J4_MultiBuyCyclesAndBuysThatManyLevels()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick");
        // The buy check below counts on 5000 in hand: these 4950 plus the 50 held at the start.
        AddCash(4950);
        Run(MultiBuy);
        var screen = Screen();
        Assert.Equal("X10", screen["Screens/Buildings/multiBuyButton/multiBuyButtonText"]);
        Cash tenLevels = IdleCoreManager.UIReader.GetBuildingUpgradeCost(0, 10);
        Assert.StartsWith(tenLevels.ValueAsString().value + " K", screen[Building(0) + "/upgradeCostText"]);

        Run(Buy(0));
        Assert.Equal("10", Screen()[Building(0) + "/levelText"]);
        // Cash left is 5000 minus the ten-level cost, plus up to 8 of income earned meanwhile.
        Assert.InRange(Cash() - (5000 - tenLevels.Coins), 0, 8);

        Run(MultiBuy);
        Assert.Equal("X25", Screen()["Screens/Buildings/multiBuyButton/multiBuyButtonText"]);
        Run(MultiBuy);
        Assert.Equal("X50", Screen()["Screens/Buildings/multiBuyButton/multiBuyButtonText"]);
        Run(MultiBuy);
        screen = Screen();
        Assert.Equal("X1", screen["Screens/Buildings/multiBuyButton/multiBuyButtonText"]);
        // At X1 the label shows the cost of the single next level after level 10: 3.26 K.
        Assert.StartsWith("3.26 K", screen[Building(0) + "/upgradeCostText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J5_UpgradesListTheCheapestAndRaiseIncome()
    {
        StartWithFirstBuilding();
        Run("tap HUD/BottomMenu/Buttons/Upgrades/button");
        var screen = Screen();
        Assert.Equal("Better Fuel 1", screen[Upgrade(0) + "/nameText"]);
        Assert.Equal("Green Balloon", screen[Upgrade(0) + "/targetNameText"]);
        // The list holds five upgrades: index 0 costs 100, index 4 costs 500, and there is no
        // index 5.
        Assert.StartsWith("100 ", screen[Upgrade(0) + "/upgradeCostText"]);
        Assert.StartsWith("500 ", screen[Upgrade(4) + "/upgradeCostText"]);
        Assert.False(screen.ContainsKey(Upgrade(5) + "/nameText"));

        double cash = Cash();
        // Cash is below the 100 cost here, so nothing is bought: cash does not drop and building 0
        // still earns 2.
        Run("tap \"" + Upgrade(0) + "\" OnBuyButtonClicked");
        Assert.True(Cash() >= cash);
        Assert.Equal(2, IdleCoreManager.UIReader.GetBuildingIncome(0).Coins);

        AddCash(1000);
        cash = Cash();
        // With 1000 more the buy goes through. Cash drops by the 100 cost, less up to 4 of income,
        // and building 0's income goes from 2 to 3.
        Run("tap \"" + Upgrade(0) + "\" OnBuyButtonClicked");
        Assert.InRange(cash - Cash(), 96, 100);
        Assert.Equal(3, IdleCoreManager.UIReader.GetBuildingIncome(0).Coins);
        screen = Screen();
        // The bought upgrade leaves the list, so the rest move up and a 600 upgrade for Green
        // Airliner becomes the fifth.
        Assert.Equal("Lighter Wings 1", screen[Upgrade(0) + "/nameText"]);
        Assert.Equal("Green Airliner", screen[Upgrade(4) + "/targetNameText"]);
        Assert.StartsWith("600 ", screen[Upgrade(4) + "/upgradeCostText"]);

        Run("tap HUD/BottomMenu/Buttons/Buildings/button");
        Assert.StartsWith("3.00 ", Screen()[Building(0) + "/incomeText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J6_TheUnlockCostMovesToTheNextWorld()
    {
        StartWithFirstBuilding();
        string nextWorld = "tap \"Screens/Buildings/waterfall/NextWorldButton(Clone)\" ChangeWorld";
        // Without added cash the unlock cost is not met, so the world stays 0 and Green Valley.
        Run(nextWorld);
        Assert.Equal(0, IdleCoreManager.UIReader.GetCurrentWorldID());
        Assert.Equal("Green Valley", Screen()["Screens/Buildings/worldNameText"]);

        AddCash(5000000);
        // 5,000,000 covers the unlock, and the new world's buildings start again at level 0.
        string output = Run(nextWorld);
        var screen = Screen();
        Assert.Equal(1, IdleCoreManager.UIReader.GetCurrentWorldID());
        Assert.Equal("Red Desert", screen["Screens/Buildings/worldNameText"]);
        Assert.Equal("Red Balloon", screen[Building(0) + "/nameText"]);
        Assert.Equal("0", screen[Building(0) + "/levelText"]);
        Assert.Contains("[sound] play NextLevelButtonClicked", output);
        Assert.True(Active("Worlds/World1"));
        Assert.False(Active("Worlds/World0"));
        Assert.False(Active("Worlds/Covers/World1Cover"));
        // Enough cash for ten levels of the new world's first building picks X10.
        Assert.Equal("X10", screen["Screens/Buildings/multiBuyButton/multiBuyButtonText"]);
        // World 1 is the last: no next-world button.
        Assert.Null(Engine.Find("Screens/Buildings/waterfall/NextWorldButton(Clone)"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J7_ResetConfirmedAddsEngineersAndWipesProgressIgnoredKeepsAll()
    {
        StartWithFirstBuilding();
        // 200,000 is enough to reach world 1 here, as the world ID checked after ignoring the
        // reset shows.
        AddCash(200000);
        Run("tap \"Screens/Buildings/waterfall/NextWorldButton(Clone)\" ChangeWorld", "tap HUD/BottomMenu/Buttons/Reset_world/button");
        int engineers = (int)IdleCoreManager.UIReader.GetEngineersCountAfterReset();
        Assert.True(engineers > 0);

        Run("tap Screens/Reset_world/normalResetWorldButton OnNormalResetClick");
        // The count is printed with one decimal and two spaces before ENGINEERS; for example, 3
        // shows as "GET 3.0  ENGINEERS".
        Assert.Contains("GET " + engineers + ".0  ENGINEERS", Screen()["PopUps/WorldResetConfirmation/messageText"]);
        double cash = Cash();
        // Ignoring closes the popup and changes nothing: the game stays in world 1, cash is not
        // lower, and no engineers are stored.
        Run("tap PopUps/WorldResetConfirmation OnIgnoreButtonClicked");
        Assert.False(Active("PopUps/WorldResetConfirmation"));
        Assert.Equal(1, IdleCoreManager.UIReader.GetCurrentWorldID());
        Assert.True(Cash() >= cash);
        Assert.Equal(0, StoredData.CloudData.CommonVariables.Engineers);

        // Confirming stores the engineers shown and starts over in world 0 with 50 cash and
        // building 0 at level 0, on the Buildings screen.
        Run("tap Screens/Reset_world/normalResetWorldButton OnNormalResetClick", "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked");
        var screen = Screen();
        Assert.False(Active("PopUps/WorldResetConfirmation"));
        Assert.Equal(engineers, StoredData.CloudData.CommonVariables.Engineers);
        Assert.Equal(0, IdleCoreManager.UIReader.GetCurrentWorldID());
        Assert.Equal(50, Cash());
        Assert.Equal("0", screen[Building(0) + "/levelText"]);
        Assert.Equal("Green Valley", screen["Screens/Buildings/worldNameText"]);
        Assert.True(Active("Screens/Buildings"));
        Assert.False(Active("Screens/Reset_world"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void J14_TabsShowTheirScreenKeepTheShopLockedAndReopenTheLast()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick");
        // Shop is never tapped in this loop, so the inner check wants Screens/Shop hidden after
        // every tab.
        string[] tabs = { "Buildings", "Upgrades", "Reset_world", "Fortune_wheel" };
        foreach (string tab in tabs)
        {
            Run("tap HUD/BottomMenu/Buttons/" + tab + " OnButtonClicked");
            foreach (string other in new[] { "Buildings", "Upgrades", "Reset_world", "Shop", "Fortune_wheel" })
            {
                Assert.Equal(other == tab, Active("Screens/" + other));
            }
        }

        // The shop button is not interactable, and the stub Button invokes onClick only when
        // interactable. The checks expect the tap to leave Upgrades shown.
        Assert.False(Engine.Find("HUD/BottomMenu/Buttons/Shop/button").GetComponent<Button>().interactable);
        Run("tap HUD/BottomMenu/Buttons/Upgrades/button", "tap HUD/BottomMenu/Buttons/Shop/button");
        Assert.True(Active("Screens/Upgrades"));
        Assert.False(Active("Screens/Shop"));

        // After a quit and a fresh start, the last tab opened, Upgrades, comes back instead of
        // Buildings.
        Run("quit");
        StartGame();
        Assert.True(Active("Screens/Upgrades"));
        Assert.False(Active("Screens/Buildings"));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
