/*
 * Plays a first session and a second one. It checks the opening texts and the welcome popup, then
 * the first purchase and the income over time. After quit and restart it checks the kept level,
 * cash no smaller than before and no welcome popup.
 */
using EngineStandIn;
using Xunit;

public class StartTests : TestGame
{
    private const string Building0 = "Screens/Buildings/waterfall/BuildingItem(Clone)";

    [Fact]
    public void FirstRunWelcomesBuysAndEarnsAndALaterRunResumes()
    {
        StartGame();
        var screen = Screen();
        Assert.Equal("50.0\\n<size=33></size>", screen["HUD/TopMenu/coinsText"]);
        Assert.Equal("Green Valley", screen["Screens/Buildings/worldNameText"]);
        Assert.Equal("Green Balloon", screen[Building0 + "/nameText"]);
        Assert.True(Engine.Find("PopUps/Welcome").activeSelf);

        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"" + Building0 + "\" OnUpgradeButtonClick");
        screen = Screen();
        Assert.False(Engine.Find("PopUps/Welcome").activeSelf);
        Assert.Equal("1", screen[Building0 + "/levelText"]);
        // The 50.0 starting coins less the first building's price leave 40.0, so that building
        // costs 10.
        Assert.StartsWith("40.0", screen["HUD/TopMenu/coinsText"]);
        Assert.Equal("Green Balloon", screen["PopUps/GameStory/titleText"]);

        // 1.5 seconds of income take the 40 to at least 42.
        Run("wait 1.5");
        Assert.True(Cash() >= 42);

        Run("quit");
        double cash = Cash();
        StartGame();
        screen = Screen();
        Assert.Equal("1", screen[Building0 + "/levelText"]);
        Assert.True(Cash() >= cash);
        Assert.False(Engine.Find("PopUps/Welcome").activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
