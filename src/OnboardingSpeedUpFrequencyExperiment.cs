/*
 * Puts a player in the onboarding speed-up frequency test, Default or HigherFrequency, saves the
 * group in cloud player data and returns it through the static Variant property. Awakened runs
 * LoadVariant once. A saved nonzero value is reused as it is. Otherwise only a first game run may
 * be drawn, gated by the remote flag, while later runs without a value get Default and save it.
 */
using UnityEngine;

public enum OnboardingSpeedUpFrequencyExperimentVariant
{
    None = 0,
    Default,
    HigherFrequency
}

public class OnboardingSpeedUpFrequencyExperiment : Singleton<OnboardingSpeedUpFrequencyExperiment>
{
    /// <summary>
    /// None until Awakened runs; Variant reads it through the singleton instance.
    /// </summary>
    OnboardingSpeedUpFrequencyExperimentVariant variant;
    PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;
        OnboardingSpeedUpFrequencyExperiment.Instance.variant = LoadVariant();
    }

    public static OnboardingSpeedUpFrequencyExperimentVariant Variant
    {
        get
        {
            return OnboardingSpeedUpFrequencyExperiment.Instance.variant;
        }
    }

    OnboardingSpeedUpFrequencyExperimentVariant LoadVariant()
    {
        OnboardingSpeedUpFrequencyExperimentVariant variant = OnboardingSpeedUpFrequencyExperimentVariant.None;
        try
        {
            variant = (OnboardingSpeedUpFrequencyExperimentVariant)playerData.OnboardingSpeedUpFrequencyExperimentVariant;
        }
        catch
        {
            Debug.LogError("Onboarding speed up frequency experiment variant variable parsing failed!");
            variant = OnboardingSpeedUpFrequencyExperimentVariant.None;
        }

        if (variant == OnboardingSpeedUpFrequencyExperimentVariant.None)
        {
            // A player with no stored value on any later run lands in Default here, and once
            // Default is saved that player is never drawn afterwards.
            if (DeviceData.IsFirstGameRun)
            {
                if (RV.RV.OnboardingSpeedUpFrequencyExperimentEnabled)
                {
                    playerData.OnboardingSpeedUpFrequencyExperimentVariant = System.Convert.ToInt32(ChooseOnboardingSpeedUpFrequencyExperimentVariant());
                }
                else
                {
                    playerData.OnboardingSpeedUpFrequencyExperimentVariant = System.Convert.ToInt32(OnboardingSpeedUpFrequencyExperimentVariant.Default);
                }
                
                // Reading back the saved int means a failed draw returns None, stored as 0, and
                // the next load treats it as missing.
                variant = (OnboardingSpeedUpFrequencyExperimentVariant)playerData.OnboardingSpeedUpFrequencyExperimentVariant;
            }
            else
            {
                variant = OnboardingSpeedUpFrequencyExperimentVariant.Default;
                playerData.OnboardingSpeedUpFrequencyExperimentVariant = System.Convert.ToInt32(variant);
            }
        }

        return variant;
    }

    OnboardingSpeedUpFrequencyExperimentVariant ChooseOnboardingSpeedUpFrequencyExperimentVariant()
    {
        OnboardingSpeedUpFrequencyExperimentVariant variant = OnboardingSpeedUpFrequencyExperimentVariant.None;
        try
        {
            // Entries are separated by ';' and name from weight by '-', giving Default and
            // HigherFrequency 50 each for RandomWithProbability.
            string payload = "Default-50;HigherFrequency-50;";
            variant = payload.SplitToObjectWithProbabilities<OnboardingSpeedUpFrequencyExperimentVariant, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Onboarding speed up frequency experiment IsOn variable parsing failed!");
            variant = OnboardingSpeedUpFrequencyExperimentVariant.None;
        }

        return variant;
    }
}
