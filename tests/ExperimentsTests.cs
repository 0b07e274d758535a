/*
 * Checks that experiment variants are drawn on the first run, saved and read back unchanged after
 * a restart, and that the economy variant selects the price tables. Variants gathers all six
 * stored variants in a fixed order, which the index checks rely on. A second test parses payload
 * strings directly, then starts with remote-config flags off, and then starts a later run with no
 * stored variants.
 */
using System.Linq;
using EngineStandIn;
using Xunit;

/// <summary>J22: the experiments draw a variant once, save it and reuse it; the economy variant picks its tables.</summary>
public class ExperimentsTests : TestGame
{
    /// <summary>
    /// The order is fixed: economy first, story notes at index 3. A value of 0 means no variant has
    /// been set.
    /// </summary>
    private static int[] Variants()
    {
        PlayerDataFacade data = StoredData.CloudData;
        return new[]
        {
            data.EconomyExperimentVariant, data.OnboardingSpeedUpFrequencyExperimentVariant, data.OnboardingSpeedUpFrequencyExperimentVariant_V2,
            data.StoryNotesDisplayingExperimentVariant, data.NotificationExperimentVariant, data.NotificationVisualisationExperimentVariant
        };
    }

    [Fact]
    public void VariantsAreDrawnOnTheFirstRunSavedAndKeptAndTheEconomyVariantPicksItsTables()
    {
        WriteData("remote-config.json", "{\"EconomyExperimentEnabled\": \"true\"}");
        StartGame();
        int[] drawn = Variants();
        Assert.All(drawn, variant => Assert.NotEqual(0, variant));
        Assert.Equal(drawn[0], (int)EconomyExperiments.Variant);
        Assert.Equal(drawn[3], (int)StoryNotesDisplayingExperiment.Variant);
        // The tables of v1-v4 differ in the first building's price: 10, 12, 14, 16.
        string cost = (10 + 2 * (drawn[0] - 1)) + ".0";
        Assert.StartsWith(cost, Screen()["Screens/Buildings/waterfall/BuildingItem(Clone)/upgradeCostText"]);

        // Waiting 1.2 seconds before quitting lets a save happen, so the restart reads the stored
        // variants rather than drawing new ones.
        Run("wait 1.2", "quit");
        StartGame();
        Assert.Equal(drawn, Variants());
        Assert.StartsWith(cost, Screen()["Screens/Buildings/waterfall/BuildingItem(Clone)/upgradeCostText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void PayloadsParseWithOrWithoutTheTrailingSeparatorAndPlayersNotDrawnGetTheDefaults()
    {
        // The trailing separator yields no extra entry, so four variants come out.
        var story = "Default-20;Popup-20;ButtonWithAnimation-20;ButtonWithoutAnimation-20;"
            .SplitToObjectWithProbabilities<StoryNotesDisplayingExperimentVariant, int>(';', '-');
        Assert.Equal(new[] { StoryNotesDisplayingExperimentVariant.Default, StoryNotesDisplayingExperimentVariant.Popup,
            StoryNotesDisplayingExperimentVariant.ButtonWithAnimation, StoryNotesDisplayingExperimentVariant.ButtonWithoutAnimation },
            story.Select(x => x.targetObject));
        Assert.All(story, x => Assert.Equal(20f, x.probability));
        var economy = "V1-25;V2-75".SplitToObjectWithProbabilities<EconomyVariant, int>(';', '-');
        Assert.Equal(new[] { (EconomyVariant.V1, 25f), (EconomyVariant.V2, 75f) }, economy.Select(x => (x.targetObject, x.probability)));

        // Flags off on a first run: every experiment takes its default.
        WriteData("remote-config.json", "{\"EconomyExperimentEnabled\": \"false\", \"OnboardingSpeedUpFrequencyExperimentEnabled\": \"false\", " +
            "\"StoryNotesDisplayingExperimentEnabled\": \"false\", \"NotificationExperimentEnabled\": \"false\", \"NotificationVisualisationExperimentEnabled\": \"false\"}");
        StartGame();
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, Variants());

        // Flags on, but a later run of a player with no stored variants: the defaults again, the economy still drawn.
        Engine.Shutdown();
        // The prefs mark a later run and hold no variants, which leaves only the economy variant
        // to be drawn.
        WriteData("PlayerPrefs.json", "{\"ints\": {\"IS_FIRST_GAME_RUN\": 0}}");
        WriteData("remote-config.json", "{\"EconomyExperimentEnabled\": \"true\"}");
        StartGame();
        int[] variants = Variants();
        Assert.InRange(variants[0], 1, 4);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, variants.Skip(1));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
