// Stand-in for the Android extras plugin's native alerts (not available here): an alert is printed and
// shown as a root object "NativeAlert" over the game (kept across scenes) holding its message, its
// button (labelled with the button name) and a negative button; it stays open until one of the two is
// tapped, which closes it and raises the plugin's click event. A new alert replaces an open one.
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnityAndroidExtras
{
    public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

    public static event Action onAlertViewButtonClicked;
    public static event Action onAlertViewNegativeButtonClicked;

    private GameObject view;

    private UnityAndroidExtras()
    {
    }

    // Nothing to set up here.
    public void Init()
    {
    }

    public void alert(string message, string buttonName)
    {
        Close();
        Console.Out.WriteLine("[alert] " + message + " [" + buttonName + "]");
        view = new GameObject("NativeAlert");
        UnityEngine.Object.DontDestroyOnLoad(view);
        Child("Message").AddComponent<Text>().text = message;
        GameObject button = Child("Button");
        button.AddComponent<Text>().text = buttonName;
        button.AddComponent<Button>().onClick.AddListener(() => Press("pressed " + buttonName, onAlertViewButtonClicked));
        Child("NegativeButton").AddComponent<Button>().onClick.AddListener(() => Press("dismissed", onAlertViewNegativeButtonClicked));
    }

    private GameObject Child(string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(view.transform);
        return child;
    }

    private void Press(string what, Action clicked)
    {
        Console.Out.WriteLine("[alert] " + what);
        Close();
        clicked?.Invoke();
    }

    private void Close()
    {
        if (view != null)
        {
            UnityEngine.Object.Destroy(view);
            view = null;
        }
    }
}
