/// <summary>
/// Fixed pair of a delay in seconds and a folder name, set once in the constructor and read by
/// LocalNotificationController when it schedules a reminder.
/// </summary>
public class LocalNotificationData
{
    private float timeToNotificationInSeconds;
    private string folderName;

    public LocalNotificationData(float timeToNotificationInSeconds, string folderName)
    {
        this.timeToNotificationInSeconds = timeToNotificationInSeconds;
        this.folderName = folderName;
    }

    public float TimeToNotificationInSeconds { get { return timeToNotificationInSeconds; } }

    public string FolderName { get { return folderName; } }
}
