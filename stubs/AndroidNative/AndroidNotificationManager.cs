// Stand-in for the Android Native plugin's local notifications (not available here): keeps the
// notifications the game schedules and prints each scheduling and cancelling.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    private readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

    // The notifications scheduled and not cancelled, in the order they were scheduled.
    public IReadOnlyList<AndroidNotificationBuilder> ScheduledNotifications
    {
        get { return scheduled; }
    }

    // Loads the id of the notification the app was launched from; the app is never launched from one here.
    public void LocadAppLaunchNotificationId()
    {
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
        Console.Out.WriteLine("[notification] cancel all");
    }

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        scheduled.RemoveAll(notification => notification.Id == builder.Id);
        scheduled.Add(builder);
        Console.Out.WriteLine("[notification] scheduled " + builder.Id + " in " + builder.Time + "s: " + builder.Title + " / " + builder.Message);
    }
}
