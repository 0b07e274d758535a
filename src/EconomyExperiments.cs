/*
 * Assigns each player a lasting economy test group (V1 to V4), saves it in cloud player data and
 * serves it through the static Variant property. Awakened runs LoadVariant, which reuses a stored
 * nonzero value. When the value is zero, it draws a group if the remote flag is on and otherwise
 * fixes V1. Unlike the other experiments, this happens whether or not it is the first game run.
 */
using UnityEngine;

public enum EconomyVariant
{
    None = 0,
    V1,
    V2,
    V3,
    V4
}

public class EconomyExperiments : Singleton<EconomyExperiments>
{
    /// <summary>
    /// Holds None until Awakened has run, so Variant read earlier returns None.
    /// </summary>
    EconomyVariant variant;
    PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;
        EconomyExperiments.Instance.variant = LoadVariant();
    }

    public static EconomyVariant Variant
    {
        get
        {
            return EconomyExperiments.Instance.variant;
        }
    }

    EconomyVariant LoadVariant()
    {
        EconomyVariant variant = EconomyVariant.None;
        try
        {
            variant = (EconomyVariant)playerData.EconomyExperimentVariant;
        }
        catch
        {
            Debug.LogError("Economy experiment variant variable parsing failed!");
            variant = EconomyVariant.None;
        }

        if (variant == EconomyVariant.None)
        {
            if (RV.RV.EconomyExperimentEnabled)
            {
                // A failed draw returns None and stores 0, so the next load draws again.
                playerData.EconomyExperimentVariant = System.Convert.ToInt32(ChooseEconomyExperimentVariant());
            }
            else
            {
                playerData.EconomyExperimentVariant = System.Convert.ToInt32(EconomyVariant.V1);
            }

            variant = (EconomyVariant)playerData.EconomyExperimentVariant;
        }

        return variant;
    }

    EconomyVariant ChooseEconomyExperimentVariant()
    {
        EconomyVariant variant = EconomyVariant.None;
        try
        {
            string payload = "V1-25;V2-25;V3-25;V4-25";
            variant = payload.SplitToObjectWithProbabilities<EconomyVariant, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Economy experiment IsOn variable parsing failed!");
            variant = EconomyVariant.None;
        }

        return variant;
    }
}
