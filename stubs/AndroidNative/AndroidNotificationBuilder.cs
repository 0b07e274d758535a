// Stand-in for the Android Native plugin's local notifications (not available here): what one
// notification shows and when (Time: seconds from when it is scheduled). Its icons and foreground
// display are the device's to draw, so their settings are taken and not kept.
public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public int Id { get; }

    public string Title { get; }

    public string Message { get; }

    public int Time { get; }

    public void ShowIfAppIsForeground(bool show)
    {
    }

    public void SetIconName(string iconName)
    {
    }

    public void SetLargeIcon(string largeIconName)
    {
    }
}
