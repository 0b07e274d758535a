using Billing;
using EngineStandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>J13: in-app gem packs through InAppManager and the billing stand-in.</summary>
public class InAppPurchaseTests : TestGame
{
    /// <summary>
    /// The "#1" and "#2" suffixes pick the second and third shop item clones.
    /// </summary>
    private const string Backpack = "Screens/Shop/waterfall/InAppItem(Clone)#1";
    private const string Chest = "Screens/Shop/waterfall/InAppItem(Clone)#2";

    private static void OpenShop()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap HUD/BottomMenu/Buttons/Shop OnButtonClicked");
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheResultPopupAndAddsNoGems()
    {
        OpenShop();
        Assert.Equal("$9.99", Screen()[Backpack + "/buyCostText"]);

        string output = Run("tap \"" + Backpack + "\" OnBuyInappButtonClicked");

        Assert.Contains("[billing] purchase Backpack: not paid", output);
        Assert.True(Engine.Find("PopUps/InAppResult").activeSelf);
        Assert.Equal(0, IdleCoreManager.UIReader.GetCurrentPremiumCash());
        // An unpaid purchase records nothing, so the pack does not count as bought.
        Assert.False(StoredDataHelper.IsInAppBought(InAppProduct.Backpack));
        Assert.DoesNotContain("Purchased", output);

        Run("tap PopUps/InAppResult/ignoreButton", "tap Screens/Shop/getGemsButtonController OnGetGemsButtonClick");
        Assert.False(Engine.Find("PopUps/InAppResult").activeSelf);
        // The get-gems button moves the shop's scroll to a normalized position of 0.
        Assert.Equal(0, Engine.Find("Screens/Shop/scrollRect").GetComponent<ScrollRect>().verticalNormalizedPosition);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void APaidPurchaseAddsThePacksGemsRecordsAndReportsIt()
    {
        OpenShop();
        // Every product is paid only inside the try; the finally resets IsPaid so later purchases
        // in other tests are unpaid.
        BillingService.IsPaid = productId => true;
        string output;
        try
        {
            output = Run("tap \"" + Chest + "\" OnBuyInappButtonClicked");
        }
        finally
        {
            BillingService.IsPaid = productId => false;
        }

        Assert.Contains("[billing] purchase TreasureChest: paid", output);
        Assert.Contains("ca2_actionName=InApp ca3_labelName=Purchased", output);
        // The treasure chest pack adds 2,400 gems to an empty balance.
        Assert.Equal(2400, IdleCoreManager.UIReader.GetCurrentPremiumCash());
        Assert.EndsWith(" 2400", Screen()["Screens/Shop/premiumCashAmountText"]);
        Assert.True(StoredDataHelper.IsInAppBought(InAppProduct.TreasureChest));
        Assert.False(StoredDataHelper.IsInAppBought(InAppProduct.Backpack));
        Assert.True(Engine.Find("PopUps/InAppResult").activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
