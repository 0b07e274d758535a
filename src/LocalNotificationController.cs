/*
 * Keeps one local reminder scheduled from the stored notification data, rescheduling it whenever a
 * core building is finished or bought and whenever total income changes. Handlers are attached in
 * Awake and detached in OnDestroy, since the core events are static.
 */
using UnityEngine;
using JalvoVio;
using SpaceClicker_Core;

public class LocalNotificationController : MonoBehaviour
{
    LocalNotificationData currentNotificationData;

    public LocalNotificationData CurrentNotificationData { get { return currentNotificationData; } }

    void Awake()
    {
        RegisterDelegates();
    }

    void OnDestroy()
    {
        UnregisterDelegates();
    }

    void Create()
    {
        // Skips scheduling when no data is stored.
        currentNotificationData = StoredDataHelper.GetLocalNotificationData();
        if (currentNotificationData != null)
        {
            LocalNotificationAdapter.Instance.ScheduleNotification(currentNotificationData.TimeToNotificationInSeconds, currentNotificationData.FolderName);
        }
    }

    /// <summary>
    /// buildingID is not read; scheduling uses only the stored data.
    /// </summary>
    void Create(int buildingID)
    {
        currentNotificationData = StoredDataHelper.GetLocalNotificationData();
        if (currentNotificationData != null)
            LocalNotificationAdapter.Instance.ScheduleNotification(currentNotificationData.TimeToNotificationInSeconds, currentNotificationData.FolderName);
    }

    void Refresh()
    {
        currentNotificationData = StoredDataHelper.GetLocalNotificationData();
        // Passes null instead of the folder name, so only the time comes from the new data.
        if (currentNotificationData != null)
            LocalNotificationAdapter.Instance.ScheduleNotification(currentNotificationData.TimeToNotificationInSeconds, null);
    }

    void RegisterDelegates()
    {
        CoreEventsUnityImpl.OnCoreBuildingEndAction += Create;
        CoreEventsUnityImpl.OnTotalIncomesChangedAction += Refresh;
        CoreEventsUnityImpl.OnBuildingBoughtAction += Create;
    }

    void UnregisterDelegates()
    {
        CoreEventsUnityImpl.OnCoreBuildingEndAction -= Create;
        CoreEventsUnityImpl.OnTotalIncomesChangedAction -= Refresh;
        CoreEventsUnityImpl.OnBuildingBoughtAction -= Create;
    }
}
