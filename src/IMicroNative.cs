/// <summary>
/// Native-side contract: init with a micro URL, a backgrounding notice, and caching JSON packs for
/// upload.
/// </summary>
public interface IMicroNative
{
    void ClearAlarmAndInit(string microUrl);
    void OnApplicationGoBackgroundFocus();
    void CachePackForUpload(string json, bool sendToServer);
}
