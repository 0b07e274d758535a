/*
 * Places a player in the notification test, Default or NewNotifications, and keeps the choice in
 * cloud player data for the static Variant property. Awakened calls LoadVariant once. A stored
 * nonzero value is reused; otherwise the group is chosen and written back, so later launches read
 * the same one.
 */
using UnityEngine;

public enum NotificationExperimentVariant
{
    None = 0,
    Default,
    NewNotifications
}

public class NotificationExperiment : Singleton<NotificationExperiment>
{
    NotificationExperimentVariant variant;
    PlayerDataFacade playerData;

    protected override void Awakened()
    {
        playerData = StoredData.CloudData;
        NotificationExperiment.Instance.variant = LoadVariant();
    }

    public static NotificationExperimentVariant Variant
    {
        get
        {
            return NotificationExperiment.Instance.variant;
        }
    }

    NotificationExperimentVariant LoadVariant()
    {
        NotificationExperimentVariant variant = NotificationExperimentVariant.None;
        try
        {
            variant = (NotificationExperimentVariant)playerData.NotificationExperimentVariant;
        }
        catch
        {
            Debug.LogError("Notification experiment variant variable parsing failed!");
            variant = NotificationExperimentVariant.None;
        }

        if (variant == NotificationExperimentVariant.None)
        {
            // Only a first game run can be drawn into the test; a player with no stored value on a
            // later run is fixed at Default and saved, so that player is never drawn afterwards.
            if (DeviceData.IsFirstGameRun)
            {
                if (RV.RV.NotificationExperimentEnabled)
                {
                    // With the remote flag on, the payload is passed with ';' and '-' as
                    // separators, each entry pairing a variant name with a weight (50 and 50
                    // here). A failed pick yields None, which is stored as 0, so the next load
                    // treats the value as missing again.
                    playerData.NotificationExperimentVariant = System.Convert.ToInt32(ChooseNotificationExperimentVariant());
                }
                else
                {
                    playerData.NotificationExperimentVariant = System.Convert.ToInt32(NotificationExperimentVariant.Default);
                }
                
                variant = (NotificationExperimentVariant)playerData.NotificationExperimentVariant;
            }
            else
            {
                variant = NotificationExperimentVariant.Default;
                playerData.NotificationExperimentVariant = System.Convert.ToInt32(variant);
            }
        }

        return variant;
    }

    NotificationExperimentVariant ChooseNotificationExperimentVariant()
    {
        NotificationExperimentVariant variant = NotificationExperimentVariant.None;
        try
        {
            string payload = "Default-50;NewNotifications-50";
            variant = payload.SplitToObjectWithProbabilities<NotificationExperimentVariant, int>(';', '-').RandomWithProbability();
        }
        catch
        {
            Debug.LogError("Notification experiment IsOn variable parsing failed!");
            variant = NotificationExperimentVariant.None;
        }

        return variant;
    }
}
