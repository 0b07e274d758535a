/*
 * Runs a second assignment of the onboarding speed-up frequency test, with its own enum and its
 * own stored field in cloud player data, so its group is drawn separately from the first version.
 * Awakened calls LoadVariant, which keeps a stored nonzero group. On a first game run with no
 * group, it draws one when the remote flag allows; any other run is set to Default and saved.
 * Variant returns the cached result.
 */
using UnityEngine;

public enum OnboardingSpeedUpFrequencyExperimentVariant_V2
{
    None = 0,
    Default,
    HigherFrequency
}

public class OnboardingSpeedUpFrequencyExperiment_V2 : Singleton<OnboardingSpeedUpFrequencyExperiment_V2>
{
    /// <summary>
    /// Stays None until Awakened sets it.
    /// </summary>
    OnboardingSpeedUpFrequencyExperimentVariant_V2 variant;
    PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;
        OnboardingSpeedUpFrequencyExperiment_V2.Instance.variant = LoadVariant();
    }

    public static OnboardingSpeedUpFrequencyExperimentVariant_V2 Variant
    {
        get
        {
            return OnboardingSpeedUpFrequencyExperiment_V2.Instance.variant;
        }
    }

    OnboardingSpeedUpFrequencyExperimentVariant_V2 LoadVariant()
    {
        OnboardingSpeedUpFrequencyExperimentVariant_V2 variant = OnboardingSpeedUpFrequencyExperimentVariant_V2.None;
        try
        {
            variant = (OnboardingSpeedUpFrequencyExperimentVariant_V2)playerData.OnboardingSpeedUpFrequencyExperimentVariant_V2;
        }
        catch
        {
            Debug.LogError("Onboarding speed up frequency experiment variant variable parsing failed!");
            variant = OnboardingSpeedUpFrequencyExperimentVariant_V2.None;
        }

        if (variant == OnboardingSpeedUpFrequencyExperimentVariant_V2.None)
        {
            if (DeviceData.IsFirstGameRun)
            {
                // The draw is gated by the same remote flag as the first version of this test,
                // OnboardingSpeedUpFrequencyExperimentEnabled.
                if (RV.RV.OnboardingSpeedUpFrequencyExperimentEnabled)
                {
                    playerData.OnboardingSpeedUpFrequencyExperimentVariant_V2 = System.Convert.ToInt32(ChooseOnboardingSpeedUpFrequencyExperimentVariant());
                }
                else
                {
                    playerData.OnboardingSpeedUpFrequencyExperimentVariant_V2 = System.Convert.ToInt32(OnboardingSpeedUpFrequencyExperimentVariant_V2.Default);
                }
                
                // Returning the stored value keeps memory and player data in step; a failed draw
                // comes back as None and is stored as 0.
                variant = (OnboardingSpeedUpFrequencyExperimentVariant_V2)playerData.OnboardingSpeedUpFrequencyExperimentVariant_V2;
            }
            else
            {
                variant = OnboardingSpeedUpFrequencyExperimentVariant_V2.Default;
                playerData.OnboardingSpeedUpFrequencyExperimentVariant_V2 = System.Convert.ToInt32(variant);
            }
        }

        return variant;
    }

    OnboardingSpeedUpFrequencyExperimentVariant_V2 ChooseOnboardingSpeedUpFrequencyExperimentVariant()
    {
        OnboardingSpeedUpFrequencyExperimentVariant_V2 variant = OnboardingSpeedUpFrequencyExperimentVariant_V2.None;
        try
        {
            // With ';' separating entries and '-' separating name from weight, Default and
            // HigherFrequency each get 50 for RandomWithProbability.
            string payload = "Default-50;HigherFrequency-50;";
            variant = payload.SplitToObjectWithProbabilities<OnboardingSpeedUpFrequencyExperimentVariant_V2, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Onboarding speed up frequency experiment IsOn variable parsing failed!");
            variant = OnboardingSpeedUpFrequencyExperimentVariant_V2.None;
        }

        return variant;
    }
}
