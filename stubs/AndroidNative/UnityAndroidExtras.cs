// Stand-in for the Android extras plugin's native alerts (not available here): an alert is printed and
// stays open until the host presses its button (PressAlertButton) or its negative button
// (PressAlertNegativeButton), which raise the plugin's click events.
using System;

public class UnityAndroidExtras
{
    public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

    public static event Action onAlertViewButtonClicked;
    public static event Action onAlertViewNegativeButtonClicked;

    private UnityAndroidExtras()
    {
    }

    // The open alert's message and button; null when no alert is open.
    public string AlertMessage { get; private set; }

    public string AlertButton { get; private set; }

    // Nothing to set up here.
    public void Init()
    {
    }

    public void alert(string message, string buttonName)
    {
        AlertMessage = message;
        AlertButton = buttonName;
        Console.Out.WriteLine("[alert] " + message + " [" + buttonName + "]");
    }

    // Host hook: presses the open alert's button. False when no alert is open.
    public static bool PressAlertButton()
    {
        if (instance.AlertMessage == null)
        {
            return false;
        }

        Console.Out.WriteLine("[alert] pressed " + instance.AlertButton);
        instance.Close();
        onAlertViewButtonClicked?.Invoke();
        return true;
    }

    // Host hook: presses the open alert's negative button (dismisses it). False when no alert is open.
    public static bool PressAlertNegativeButton()
    {
        if (instance.AlertMessage == null)
        {
            return false;
        }

        Console.Out.WriteLine("[alert] dismissed");
        instance.Close();
        onAlertViewNegativeButtonClicked?.Invoke();
        return true;
    }

    private void Close()
    {
        AlertMessage = null;
        AlertButton = null;
    }
}
