// Stand-in for the Android Native plugin's local notifications (not available here): what one
// notification shows and when (Time: seconds from when it is scheduled).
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

    public bool ShowsIfAppIsForeground { get; private set; }

    public string IconName { get; private set; }

    public string LargeIconName { get; private set; }

    public void ShowIfAppIsForeground(bool show)
    {
        ShowsIfAppIsForeground = show;
    }

    public void SetIconName(string iconName)
    {
        IconName = iconName;
    }

    public void SetLargeIcon(string largeIconName)
    {
        LargeIconName = largeIconName;
    }
}
