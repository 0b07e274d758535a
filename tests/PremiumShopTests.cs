/*
 * Checks the gem-priced shop items: the pocket booster, the engineers item and the time skipper.
 * OpenShopWithGems starts a game, buys the first building, opens the shop and then writes the gem
 * count straight into the cloud data. Buy taps an item's buy button and then the claim button of
 * the bought popup; after a refused purchase that popup stays hidden. Income reads the first
 * building's income.
 */
using System;
using EngineStandIn;
using Xunit;

/// <summary>J11: the premium shop's products, bought with gems.</summary>
public class PremiumShopTests : TestGame
{
    private const string Booster = "Screens/Shop/waterfall/PremiumItem(Clone)";
    /// <summary>
    /// Items after the first are addressed by their clone index.
    /// </summary>
    private const string Engineers = Booster + "#1";
    private const string Skipper = Booster + "#2";
    private const string Gems = "Screens/Shop/premiumCashAmountText";

    /// <summary>Starts the game, buys the first building and opens the shop with that many gems.</summary>
    private static void OpenShopWithGems(int gems)
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick",
            "tap PopUps/GameStory OnIgnoreButtonClick", "tap HUD/BottomMenu/Buttons/Shop OnButtonClicked");
        StoredData.CloudData.CommonVariables.PremiumCash = gems;
        // The gem count is set directly rather than through a purchase, so the shown amount is
        // refreshed explicitly.
        ShopVisualManager.OnPremiumCashAmountChanged();
    }

    private static string Buy(string item)
    {
        return Run("tap \"" + item + "\" OnBuyButtonClicked", "tap PopUps/PremiumProductBought OnClaimButtonClicked");
    }

    private static double Income()
    {
        return IdleCoreManager.UIReader.GetBuildingIncome(0).Coins;
    }

    [Fact]
    public void PocketBoosterSpendsGemsAndDoublesIncomeWithItsPriceAndDescriptionFollowing()
    {
        OpenShopWithGems(300);
        Assert.EndsWith(" 300", Screen()[Gems]);
        // Worked: at level 0 the booster costs 20 gems and income is 2. Each level doubles both,
        // giving 40 then 80 gems and income 4 then 8, matching the asserts below.
        Assert.StartsWith("20 ", Screen()[Booster + "/buyCostText"]);
        Assert.Equal(2, Income());

        Buy(Booster);
        var screen = Screen();
        Assert.EndsWith(" 280", screen[Gems]);
        Assert.Equal(1, IdleCoreManager.UIReader.GetPocketBoosterLevel());
        Assert.Equal(4, Income());
        Assert.Equal("MULTIPLIES YOUR INCOME X4", screen[Booster + "/descriptionText"]);
        Assert.StartsWith("40 ", screen[Booster + "/buyCostText"]);

        // the shown price is the one checked and charged
        StoredData.CloudData.CommonVariables.PremiumCash = 25;
        // A short wait lets the shop see 25 gems, below the 40 price, and disable the buy button.
        Run("wait 0.1");
        Assert.False(Engine.Find(Booster + "/buyButton").GetComponent<ButtonWithPressedState>().interactable);
        // Buying anyway changes nothing: the level and the gems stay the same.
        Buy(Booster);
        Assert.Equal(1, IdleCoreManager.UIReader.GetPocketBoosterLevel());
        Assert.Equal(25, IdleCoreManager.UIReader.GetCurrentPremiumCash());

        // Exactly the price is in hand, so the purchase leaves 0 gems.
        StoredData.CloudData.CommonVariables.PremiumCash = 40;
        Buy(Booster);
        screen = Screen();
        Assert.Equal(0, IdleCoreManager.UIReader.GetCurrentPremiumCash());
        Assert.Equal(8, Income());
        Assert.Equal("MULTIPLIES YOUR INCOME X8", screen[Booster + "/descriptionText"]);
        Assert.StartsWith("80 ", screen[Booster + "/buyCostText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TimeSkipperCreditsTheRemoteDaysOfIncomeExtraEngineersAddAResetsEngineersAndTooFewGemsBuyNothing()
    {
        WriteData("remote-config.json", "{\"TimeSkipperDaysToSkip\": \"2\"}");
        OpenShopWithGems(300);

        double cash = Cash();
        Buy(Skipper);
        // Worked: 2 days × 86400 s × income 2 = 345600 coins, and the upper bound allows up to 20
        // more coins earned while the commands run.
        Assert.InRange(Cash() - cash, 2 * 86400 * 2, 2 * 86400 * 2 + 20);
        // 300 - 175 means the skipper cost 125 gems.
        Assert.EndsWith(" 175", Screen()[Gems]);

        // A session income of 15^11 makes the engineers count after a reset 100.
        StoredData.CloudData.CommonVariables.SessionIncome = Math.Pow(15, 11);
        Assert.Equal(100, IdleCoreManager.UIReader.GetEngineersCountAfterReset());
        // The engineers item grants those 100 engineers and costs 100 gems, taking the count from
        // 175 to 75.
        Buy(Engineers);
        Assert.Equal(100, StoredData.CloudData.CommonVariables.Engineers);
        Assert.EndsWith(" 75", Screen()[Gems]);

        cash = Cash();
        // At 75 gems the 125-gem skipper is refused: the gems stay the same and cash grows only by
        // normal income.
        Buy(Skipper);
        Assert.Equal(75, IdleCoreManager.UIReader.GetCurrentPremiumCash());
        Assert.InRange(Cash() - cash, 0, 100);
        Assert.False(Engine.Find("PopUps/PremiumProductBought").activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
