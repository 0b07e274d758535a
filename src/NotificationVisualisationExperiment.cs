/*
 * Assigns a player to the notification-visuals test, Default or New, saves the choice in cloud
 * player data and serves it through the static Variant property. Awakened calls LoadVariant,
 * stores the result on the singleton instance and logs it. A stored nonzero value always wins.
 * With none, a first game run draws a group when the remote flag allows, and any other run is
 * fixed at Default.
 */
using UnityEngine;

public enum NotificationVisualisationExperimentVariant
{
    None = 0,
    Default,
    New
}

public class NotificationVisualisationExperiment : Singleton<NotificationVisualisationExperiment>
{
    /// <summary>
    /// Defaults to None until Awakened assigns it.
    /// </summary>
    NotificationVisualisationExperimentVariant variant;
    PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;
        NotificationVisualisationExperiment.Instance.variant = LoadVariant();

		Debug.Log("NotificationVisualisationExperiment: " + NotificationVisualisationExperiment.Instance.variant);
    }

    public static NotificationVisualisationExperimentVariant Variant
    {
        get
        {
            return NotificationVisualisationExperiment.Instance.variant;
        }
    }

    NotificationVisualisationExperimentVariant LoadVariant()
    {
        NotificationVisualisationExperimentVariant variant = NotificationVisualisationExperimentVariant.None;
        try
        {
            variant = (NotificationVisualisationExperimentVariant)playerData.NotificationVisualisationExperimentVariant;
        }
        catch
        {
            Debug.LogError("Notification visualisation experiment variant variable parsing failed!");
            variant = NotificationVisualisationExperimentVariant.None;
        }

        // Zero in the stored int casts to None, meaning no group has been chosen yet.
        if (variant == NotificationVisualisationExperimentVariant.None)
        {
            if (DeviceData.IsFirstGameRun)
            {
                if (RV.RV.NotificationVisualisationExperimentEnabled)
                {
                    playerData.NotificationVisualisationExperimentVariant = System.Convert.ToInt32(ChooseNotificationVisualisationExperimentVariant());
                }
                else
                {
                    playerData.NotificationVisualisationExperimentVariant = System.Convert.ToInt32(NotificationVisualisationExperimentVariant.Default);
                }
                
                // Read back from player data so the returned value is the one that was saved; a
                // failed draw comes back as None.
                variant = (NotificationVisualisationExperimentVariant)playerData.NotificationVisualisationExperimentVariant;
            }
            else
            {
                variant = NotificationVisualisationExperimentVariant.Default;
                playerData.NotificationVisualisationExperimentVariant = System.Convert.ToInt32(variant);
            }
        }

        return variant;
    }

    NotificationVisualisationExperimentVariant ChooseNotificationVisualisationExperimentVariant()
    {
        NotificationVisualisationExperimentVariant variant = NotificationVisualisationExperimentVariant.None;
        try
        {
            // Passed with ';' and '-' as separators, each entry pairing a variant name with a
            // weight, so Default and New carry 50 each before RandomWithProbability picks one.
            string payload = "Default-50;New-50";
            variant = payload.SplitToObjectWithProbabilities<NotificationVisualisationExperimentVariant, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Notification experiment IsOn variable parsing failed!");
            variant = NotificationVisualisationExperimentVariant.None;
        }

        return variant;
    }
}
