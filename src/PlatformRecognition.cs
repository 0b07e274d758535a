using UnityEngine;

public class PlatformRecognition
{
    public static bool IsMobile => Screen.height > Screen.width;
    public static bool IsTV => !IsMobile;

    public static bool IsAppleDevice
    {
        get
        {
#if UNITY_IOS || UNITY_TVOS || (UNITY_EDITOR && BUILD_APPLE)
            return true;
#endif
            return false;
        }
    }
    public static bool IsAndroidDevice
    {
        get
        {
#if UNITY_ANDROID || (UNITY_EDITOR && BUILD_ANDROID)
            return true;
#endif
            return false;
        }
    }

    public static bool IsAndroidTV => IsTV && IsAndroidDevice;
    public static bool IsAppleTV => IsTV && IsAppleDevice;

    public static bool IsAndroidMobile => IsMobile && IsAndroidDevice;
    public static bool IsIOSMobile => IsMobile && IsAppleDevice;

    public static bool IsEditor
    {
        get
        {
#if UNITY_EDITOR
            return true;
#endif
            return false;
        }
    }
}
