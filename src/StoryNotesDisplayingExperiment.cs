/*
 * Keeps the player's story notes display variant in cloud data and exposes it through the static
 * Variant property. Awakened loads it once. A stored value is used as it is. When nothing is
 * stored, a first run draws a variant at random if the remote flag is on or takes Default if it is
 * off, and a later run falls back to Default. Each chosen value is written back, so the next load
 * reuses it.
 */
using System;
using UnityEngine;

public class StoryNotesDisplayingExperiment : Singleton<StoryNotesDisplayingExperiment>
{
    private StoryNotesDisplayingExperimentVariant variant;

    private PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;

        Singleton<StoryNotesDisplayingExperiment>.Instance.variant = LoadVariant();
    }

    public static StoryNotesDisplayingExperimentVariant Variant { get => Singleton<StoryNotesDisplayingExperiment>.Instance.variant; }

    private StoryNotesDisplayingExperimentVariant LoadVariant()
    {
        StoryNotesDisplayingExperimentVariant variant = StoryNotesDisplayingExperimentVariant.None;

        try
        {
            // Any exception while reading the stored value is logged, and the value is then
            // treated as not stored.
            variant = (StoryNotesDisplayingExperimentVariant)playerData.StoryNotesDisplayingExperimentVariant;
        }
        catch
        {
            Debug.LogError("Story notes displaying experiment variant variable parsing failed!");
            variant = StoryNotesDisplayingExperimentVariant.None;
        }

        if (variant == StoryNotesDisplayingExperimentVariant.None)
        {
            if (DeviceData.IsFirstGameRun)
            {
                if (RV.RV.StoryNotesDisplayingExperimentEnabled)
                    playerData.StoryNotesDisplayingExperimentVariant = Convert.ToInt32(ChooseStoryNotesDisplayingExperimentVariant());
                else
                    playerData.StoryNotesDisplayingExperimentVariant = Convert.ToInt32(StoryNotesDisplayingExperimentVariant.Default);

                // The value is read back from player data, so the returned variant matches what
                // was stored; a failed draw stores None.
                variant = (StoryNotesDisplayingExperimentVariant)playerData.StoryNotesDisplayingExperimentVariant;
            }
            else
            {
                variant = StoryNotesDisplayingExperimentVariant.Default;
                playerData.StoryNotesDisplayingExperimentVariant = Convert.ToInt32(variant);
            }
        }

        return variant;
    }

    private StoryNotesDisplayingExperimentVariant ChooseStoryNotesDisplayingExperimentVariant()
    {
        StoryNotesDisplayingExperimentVariant variant = StoryNotesDisplayingExperimentVariant.None;
        try
        {
            // Name-weight pairs are separated by ';' and '-'. All four variants are weighted 20,
            // so the draw favors none of them.
            string variantsProbabilities = "Default-20;Popup-20;ButtonWithAnimation-20;ButtonWithoutAnimation-20;";

            variant = variantsProbabilities.SplitToObjectWithProbabilities<StoryNotesDisplayingExperimentVariant, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Story notes displaying experiment IsOn variable parsing failed!");
            variant = StoryNotesDisplayingExperimentVariant.None;
        }

        return variant;
    }
}
