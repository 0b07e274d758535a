/*
 * Unity asset that holds build-wide switches: a Firebase flag, a debug-button flag, ad settings
 * and micro analytics settings. Values come only from the serialized fields and are read through
 * the getter properties. Nothing here changes them at runtime.
 */
using UnityEngine;

public class BuildSettingsDB : ScriptableObject
{
    [SerializeField]
    private bool firebaseEnabled;

    [SerializeField]
    private bool debugButtonActive;

    [SerializeField]
    private AdAdapterSettings adAdapterSettings;

    [SerializeField]
    private MicroAnalyticsSettings microAnalyticsSettings;

    public bool FirebaseEnabled
    {
        get
        {
            return firebaseEnabled;
        }
    }

    public bool DebugButtonActive
    {
        get
        {
            return debugButtonActive;
        }
    }

    public AdAdapterSettings AdAdapterSettings
    {
        get
        {
            return adAdapterSettings;
        }
    }

    public MicroAnalyticsSettings MicroAnalyticsSettings
    {
        get
        {
            return microAnalyticsSettings;
        }
    }
}
