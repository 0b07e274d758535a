/// <summary>
/// Satisfies IMicroNative with empty bodies, so every call does nothing on iOS.
/// </summary>
public class MicroProxyIOS : IMicroNative
{
    public MicroProxyIOS()
    {
    }

    public void ClearAlarmAndInit(string microUrl)
    {
    }

    public void OnApplicationGoBackgroundFocus()
    {
    }

    public void CachePackForUpload(string json, bool sendToServer)
    {
    }
}
