/*
 * Links this component to the UnityAndroidExtras alert plugin. OnEnable and OnDisable add and
 * remove the handlers for the positive and negative alert buttons, and both handlers only write a
 * log line. Start initializes the plugin instance. The static ShowNativeAlert passes a message and
 * button name to that instance, so it relies on the plugin being initialized first.
 */
using UnityEngine;

public class NativeAlerts : MonoBehaviour
{
    void OnEnable()
    {
        UnityAndroidExtras.onAlertViewButtonClicked += onAlertButtonClicked;
        UnityAndroidExtras.onAlertViewNegativeButtonClicked += onAlertNegativeButtonClicked;
    }

    void OnDisable()
    {
        UnityAndroidExtras.onAlertViewButtonClicked -= onAlertButtonClicked;
        UnityAndroidExtras.onAlertViewNegativeButtonClicked -= onAlertNegativeButtonClicked;
    }

    void Start()
    {
        UnityAndroidExtras.instance.Init();

    }

    public static void ShowNativeAlert(string message, string buttonName, string title = "Error")
    {
        UnityAndroidExtras.instance.alert(message, buttonName);

    }

    public void onAlertButtonClicked()
    {
        Debug.Log("clicked");
    }

    public void onAlertNegativeButtonClicked()
    {
        Debug.Log(" neg clicked");
    }
}
