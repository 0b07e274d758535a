/*
 * Schedules Android local notifications when the app goes to the background or quits, and cancels
 * them all when it returns. Start loads the delay offsets from RV and clears anything pending;
 * UpdateNotification does nothing until Start has run. ScheduleNotification(float, string) records
 * a target date in DeviceData and can start an asset download. UpdateNotification later combines
 * that date with the offsets into a batch of notifications, each with a random title and message
 * from NotificationData, and hands them to the AndroidNotificationManager through the private
 * overload.
 */
using SA.Common.Pattern;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RV;

namespace JalvoVio
{ 
public class LocalNotificationAdapter : Singleton<LocalNotificationAdapter>
    {
        [SerializeField]
        private NotificationData notificationData;
        private List<int> notificationEverySeconds;
        private bool initialized;
        private AndroidNotificationManager notificationManager;

        private void Awake()
        {
            base.Awake();
            notificationManager = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance;
        }

        private void Start()
        {
            notificationEverySeconds = RV.RV.LocalNotificationSeconds;
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.LocadAppLaunchNotificationId();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            initialized = true;
        }

        public void ScheduleNotification(float inSeconds, string folderName = null)
        {
            // Only the date is stored here; nothing is scheduled until the next pause or quit
            // reads it in UpdateNotification.
            DeviceData.NotificationDate = DateTime.UtcNow.AddSeconds(inSeconds);
            if (folderName != null)
            {
                notificationData.DownloadAssets(folderName);
            }
        }

        public void DisableAllNotifications()
        {
            notificationData.DisableAllNotifications();
        }

        public void BeforeQuit()
        {
            UpdateNotification();
        }

        public void OnApplicationPause(bool pausing)
        {
            if (pausing)
            {
                UpdateNotification();
            }
            else
            {
                SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            }
        }

        private void UpdateNotification()
        {
            // Nothing is scheduled before Start has run, when RV disables notifications, or while
            // the notification content is not yet downloaded.
            if (!initialized || !RV.RV.EnableNotifications || !notificationData.IsDownloaded())
            {
                return;
            }
            // Clearing first means each pause replaces the previous batch instead of adding to it.
            notificationManager.CancelAllLocalNotifications();
            List<int> notificationTimes = new List<int>(this.notificationEverySeconds);
            double secondsToNotificationDate = (DeviceData.NotificationDate - DateTime.UtcNow).TotalSeconds;
            // When the stored date is more than 10 seconds ahead, every offset is shifted to count
            // from that date and the date itself goes first; for example offsets {3600, 86400}
            // with the date 100 s away become {100, 3700, 86500}. Convert.ToInt32 rounds the
            // fractional seconds to the nearest integer.
            if (secondsToNotificationDate > 10.0)
            {
                int secondsInt = Convert.ToInt32(secondsToNotificationDate);
                notificationTimes = (from v in notificationTimes
                        select v + secondsInt).ToList();
                notificationTimes.Insert(0, secondsInt);
            }
            // Ids start at 1 and advance only for notifications actually scheduled, so skipped
            // entries leave no gaps in the ids.
            int index = 1;
            foreach (int time in notificationTimes)
            {
                NotificationData.Data? data = this.notificationData.GetRandomData();
                // Entries of 10 seconds or less, and entries for which no random content comes
                // back, are skipped.
                if (data.HasValue && time > 10)
                {
                    string title = data.Value.title;
                    string message = data.Value.message;
                    ScheduleNotification(index++, title, message, time, true);
                }
            }
        }

        private void ScheduleNotification(int index, string title, string message, int time, bool useSound)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning(string.Concat(new object[] {
                                                    "ScheduledNotification ",
                                                    index,
                                                    " : ",
                                                    message,
                                                    " : ",
                                                    time,
                                                    " : ",
                                                    useSound
                                                }));
                // In debug builds the real delay is replaced by one minute per id, so id 1 fires
                // after 60 s and id 3 after 180 s.
                time = 60 * index;
            }
            AndroidNotificationBuilder androidNotificationBuilder = new AndroidNotificationBuilder(index, title, message, time);
            androidNotificationBuilder.ShowIfAppIsForeground(true);

            androidNotificationBuilder.SetIconName("notif_small");
            androidNotificationBuilder.SetLargeIcon("notif_large");

            notificationManager.ScheduleLocalNotification(androidNotificationBuilder);
        }
    }
}
