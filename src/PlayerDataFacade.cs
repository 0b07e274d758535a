/*
 * Exposes each persisted player value as a typed property over one PlayerData store. Every
 * property maps to a fixed string key: the getter passes that key plus a default to GetValue, and
 * the setter passes the key and value to SetValue. Collections and the common variables use
 * default instances created once in the constructor and passed on every read; the integer
 * experiment variants default to 0. SetNewData swaps in another facade's store while this facade
 * keeps its own defaults.
 */
using SpaceClicker_Core;

/// <summary>
/// Pairs an object with a string, keeping both exactly as passed in.
/// </summary>
public class StringAndObjectPair
{
    public object target;
    public string serialized;

    public StringAndObjectPair(object target, string serialized)
    {
        this.target = target;
        this.serialized = serialized;
    }
}

public class PlayerDataFacade
{
    /// <summary>
    /// Protected so the static helpers in PlayerDataFacadeMain can reach the store of their
    /// instance.
    /// </summary>
    protected PlayerData playerData;

    /// <summary>
    /// These strings are the store keys; changing one points its property at a different entry in
    /// the store.
    /// </summary>
    const string KEY_COMMON_VARIABLES = "COMMON_VARIABLES";
    const string KEY_BUILDINGS_PROGRESS_DATA = "BUILDINGS_PROGRESS_DATA";
    const string KEY_UPGRADES_PROGRESS_DATA = "UPGRADES_PROGRESS_DATA";

    const string KEY_ECONOMY_EXPERIMENT_VARIANT = "ECONOMY_EXPERIMENT_VARIANT";
    const string KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT = "ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT";
    /// <summary>
    /// A separate key from the first onboarding variant, so the two properties read and write
    /// independent values.
    /// </summary>
    const string KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT_V2 = "ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT_V2";
    const string KEY_STORY_NOTES_DISPLAYING_EXPERIMENT_VARIANT = "STORY_NOTES_DISPLAYING_EXPERIMENT_VARIANT";

    const string KEY_INAPP_PURCHASES_DATA = "INAPP_PURCHASES_DATA";  

    const string KEY_NOTIFICATION_EXPERIMENT_VARIANT = "NOTIFICATION_EXPERIMENT_VARIANT";
    const string KEY_NOTIFICATION_VISUALISATION_EXPERIMENT_VARIANT = "NOTIFICATION_VISUALISATION_EXPERIMENT_VARIANT";

    /// <summary>
    /// One default object per key, shared by every read of that key on this facade.
    /// </summary>
    private CommonVariables defaultCommonVariables;
    private PlayerDataList<BuildingProgressData> defaultBuildingsProgressData;
    private PlayerDataList<UpgradeProgressData> defaultUpgradesProgressData;
    private PlayerDataList<int> defaultInAppPurchasesData;

    public PlayerDataFacade(PlayerData playerData)
    {
        this.playerData = playerData;

        defaultCommonVariables = new CommonVariables();
        defaultBuildingsProgressData = new PlayerDataList<BuildingProgressData>();
        defaultUpgradesProgressData = new PlayerDataList<UpgradeProgressData>();
        defaultInAppPurchasesData = new PlayerDataList<int>();
    }

    /// <summary>
    /// PlayerDataSaver reads NeedSave, OnSaved and Data through this.
    /// </summary>
    public ISaveable PlayerData => playerData;

    /// <summary>
    /// The outgoing store is flagged with SetAsOld before the field is replaced, and only then is
    /// the incoming store flagged dirty. The facade passed in still references that same store
    /// afterwards.
    /// </summary>
    public void SetNewData(PlayerDataFacade newData)
    {
        playerData.SetAsOld();

        playerData = newData.playerData;
        playerData.SetAsDirty();
    }

    public CommonVariables CommonVariables
    {
        get => playerData.GetValue(KEY_COMMON_VARIABLES, defaultCommonVariables);
        set => playerData.SetValue(KEY_COMMON_VARIABLES, value);
    }

    public PlayerDataList<BuildingProgressData> BuildingsProgressData
    {
        get => playerData.GetValue(KEY_BUILDINGS_PROGRESS_DATA, defaultBuildingsProgressData);
        set => playerData.SetValue(KEY_BUILDINGS_PROGRESS_DATA, value);
    }

    public PlayerDataList<UpgradeProgressData> UpgradesProgressData
    {
        get => playerData.GetValue(KEY_UPGRADES_PROGRESS_DATA, defaultUpgradesProgressData);
        set => playerData.SetValue(KEY_UPGRADES_PROGRESS_DATA, value);
    }

    public PlayerDataList<int> InAppPurchasesData
    {
        get => playerData.GetValue(KEY_INAPP_PURCHASES_DATA, defaultInAppPurchasesData);
        set => playerData.SetValue(KEY_INAPP_PURCHASES_DATA, value);
    }

    /// <summary>
    /// Reads 0 when no variant has been stored.
    /// </summary>
    public int EconomyExperimentVariant
    {
        get => playerData.GetValue(KEY_ECONOMY_EXPERIMENT_VARIANT, 0);
        set => playerData.SetValue(KEY_ECONOMY_EXPERIMENT_VARIANT, value);
    }

    public int OnboardingSpeedUpFrequencyExperimentVariant
    {
        get => playerData.GetValue(KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT, 0);
        set => playerData.SetValue(KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT, value);
    }

    public int OnboardingSpeedUpFrequencyExperimentVariant_V2
    {
        get => playerData.GetValue(KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT_V2, 0);
        set => playerData.SetValue(KEY_ONBOARDING_SPEED_UP_FREQUENCY_EXPERIMENT_VARIANT_V2, value);
    }

    public int StoryNotesDisplayingExperimentVariant
    {
        get => playerData.GetValue(KEY_STORY_NOTES_DISPLAYING_EXPERIMENT_VARIANT, 0);
        set => playerData.SetValue(KEY_STORY_NOTES_DISPLAYING_EXPERIMENT_VARIANT, value);
    }

    public int NotificationExperimentVariant
    {
        get => playerData.GetValue(KEY_NOTIFICATION_EXPERIMENT_VARIANT, 0);
        set => playerData.SetValue(KEY_NOTIFICATION_EXPERIMENT_VARIANT, value);
    }

    public int NotificationVisualisationExperimentVariant
    {
        get => playerData.GetValue(KEY_NOTIFICATION_VISUALISATION_EXPERIMENT_VARIANT, 0);
        set => playerData.SetValue(KEY_NOTIFICATION_VISUALISATION_EXPERIMENT_VARIANT, value);
    }
}
