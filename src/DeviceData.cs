/*
 * Exposes device-local settings, counters and timestamps as static properties, each backed by one
 * PlayerPrefs key, so values persist on the device across runs without any instance. Booleans are
 * stored as ints 0 or 1, floats and ints directly, dates as strings written with IndependentFormat
 * and read back through CommonMethods.ReadIndependentDate, and doubles and TimeSpans as strings.
 * Nothing is cached: each get goes to PlayerPrefs, and a missing key yields the default passed in
 * that getter. ShouldDisplayRateUsPopUp combines three of these stored values into one decision.
 */
using System;
using UnityEngine;

/// <summary>
/// No member here calls PlayerPrefs.Save, so when the writes reach disk is left to Unity's own
/// flushing, such as on application quit.
/// </summary>
public class DeviceData
{
    #region Const keys
    // be aware of this keys as them are unique not only inside this class
    private const string MUSIC_KEY = "MUSIC";
    private const string SFX_KEY = "SFX";
    private const string IS_FIRST_GAME_RUN_KEY = "IS_FIRST_GAME_RUN";
    private const string APPLICATION_COMEBACK_KEY = "APPLICATION_COMEBACK";
    private const string WELCOME_POPUP_KEY = "WELCOME_POPUP";
    private const string FIRST_FORTUNE_WHEEL_SPIN_KEY = "FIRST_FORTUNE_WHEEL_SPIN";
    private const string FirstBuildingUpgradeAfterWorldAdvance_KEY = "FirstBuildingUpgradeAfterWorldAdvance_KEY";
    private const string ShouldDisplayRateUsPopUp_KEY = "ShouldDisplayRateUsPopUp_KEY";
    private const string WasGameRatedByUser_KEY = "WasGameRatedByUser_KEY";
    private const string ECPM_STATIC = "ECPM_STATIC";
    private const string ECPM_REWARDED = "ECPM_REWARDED";
    private const string HEROKU_HTTP_CODE = "HEROKU_HTTP_CODE";
    private const string S3_STATIC_HTTP_CODE = "S3_STATIC_HTTP_CODE";
    private const string S3_VIDEO_HTTP_CODE = "S3_VIDEO_HTTP_CODE";
    private const string SESSION_TIME_KEY = "SESSION_TIME";
    private const string MAX_RETENTION_DAY_KEY = "MAX_RETENTION_DAY";
    private const string TOTAL_APP_RUN_TIMES_KEY = "APP_RUN_TIMES";
    private const string SpeedUpDisplayedCount_KEY = "SpeedUpDisplayedCount_KEY";
    private const string SpeedUpCollectedCount_KEY = "SpeedUpCollectedCount_KEY";
    private const string LAST_SAVE_TIME_KEY = "LAST_SAVE_TIME";
    private const string LAST_SPEED_UP_POPUP_KEY = "LAST_SPEED_UP_POPUP";
    private const string INSTALL_TIME_KEY = "INSTALL_TIME";
    private const string LAST_TIME_AD_SHOWED_KEY = "LAST_TIME_AD_SHOWED";
    private const string APP_STARTED_TIME_KEY = "APP_STARTED_TIME_KEY";
    private const string NextCloudLoadTime_KEY = "NextCloudLoadTime_KEY";
    private const string LastRateUsPopup_KEY = "LastRateUsPopup_KEY";
    private const string SpeedUpButtonDisplayedTime_KEY = "SpeedUpButtonDisplayedTime_KEY";
    private const string ECPM_DOWNLOADED_DATE = "ECPM_DOWNLOADED_DATE";
    private const string NOTIF_TIME = "NOTIF_TIME";
    private const string TOTAL_GAMEPLAY_TIME_KEY = "GAMEPLAY_TIME";
    private const string TOTAL_TIME_IN_APP_KEY = "TIME_IN_APP";
    private const string SKIP_TIME_KEY = "SKIP_TIME";
    private const string LAST_FORTUNE_WHEEL_ANGLE_KEY = "LAST_FORTUNE_WHEEL_ANGLE";
    private const string ECPM_COUNTRY_CODE = "ECPM_COUNTRY_CODE";
    private const string NOTIFICATION_JSON_STRING = "NOTIFICATION_JSON_STRING";
    private const string NOTIF_LAST_DOWNLOADED_FOLDER = "NOTIF_LAST_DOWNLOADED_FOLDER";
    private const string NOTIF_FOLDER_TO_DOWNLOAD = "NOTIF_FOLDER_TO_DOWNLOAD";
    private const string BUILDINGS_PROGRESS_TRACKER_KEY = "BUILDINGS_PROGRESS_TRACKER_KEY";
    private const string LAST_OPENED_BOOKMARK_KEY = "LAST_OPENED_BOOKMARK";
    private const string CURRENT_MULTI_BUY_MULTIPLIER_KEY = "CURRENT_MULTI_BUY_MULTIPLIER_KEY";
    #endregion

    #region properties
    public static bool Music
    {
        // Defaults to 1, so music is on for a device with no stored value; Convert.ToBoolean maps
        // any non-zero int to true.
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(MUSIC_KEY, 1)); }
        set
        {
            // After storing, the setter fires SoundPlayer.OnSFXChanged so listeners pick up the
            // new setting; SFX and IsFirstGameRun fire the same event.
            PlayerPrefs.SetInt(MUSIC_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }

    public static bool SFX
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(SFX_KEY, 1)); }
        set
        {
            PlayerPrefs.SetInt(SFX_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }

    public static bool IsFirstGameRun
    {
        // The default of 1 makes a fresh install read true until something stores false.
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(IS_FIRST_GAME_RUN_KEY, 1)); }
        set
        {
            PlayerPrefs.SetInt(IS_FIRST_GAME_RUN_KEY, Convert.ToInt32(value));
            // Setting this flag also fires SoundPlayer.OnSFXChanged, the same as the two audio
            // toggles.
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }

    public static bool ApplicationComeback
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(APPLICATION_COMEBACK_KEY, 0)); }
        set { PlayerPrefs.SetInt(APPLICATION_COMEBACK_KEY, Convert.ToInt32(value)); }
    }

    public static bool WelcomePopup
    {
        // Defaults to true, unlike ApplicationComeback above, which reads false until set.
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(WELCOME_POPUP_KEY, 1)); }
        set { PlayerPrefs.SetInt(WELCOME_POPUP_KEY, Convert.ToInt32(value)); }
    }

    public static bool FirstFortuneWheelSpin
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(FIRST_FORTUNE_WHEEL_SPIN_KEY, 1)); }
        set { PlayerPrefs.SetInt(FIRST_FORTUNE_WHEEL_SPIN_KEY, Convert.ToInt32(value)); }
    }

    public static bool FirstBuildingUpgradeAfterWorldAdvance
    {
        // Reads false until set, and while it is false ShouldDisplayRateUsPopUp returns false
        // whatever the other values are.
        get => Convert.ToBoolean(PlayerPrefs.GetInt(FirstBuildingUpgradeAfterWorldAdvance_KEY, 0));
        set => PlayerPrefs.SetInt(FirstBuildingUpgradeAfterWorldAdvance_KEY, Convert.ToInt32(value));
    }

    /// <summary>
    /// Read-only and computed: true only when FirstBuildingUpgradeAfterWorldAdvance is set, the
    /// game is not yet rated, and either no rate-us popup time was ever stored or more than
    /// DBs.CommonSettings.DelayBetweenRateUsPopups seconds have passed since it. Example: with a
    /// delay of 86400, a last popup 90000 seconds ago gives true, and one 3600 seconds ago gives
    /// false.
    /// </summary>
    public static bool ShouldDisplayRateUsPopUp
    {
        get
        {
            if (FirstBuildingUpgradeAfterWorldAdvance == false)
                return false;
            
            if (WasGameRatedByUser == false)
            {
                // HasKey is checked first because the LastRateUsPopup getter falls back to the
                // current UTC time for a missing key, which would make the elapsed time about zero
                // and block the first popup.
                if ((PlayerPrefs.HasKey(LastRateUsPopup_KEY) == false))
                    return true;

                // The difference is taken against DateTime.UtcNow, so it equals real elapsed time
                // only when LastRateUsPopup was stored as a UTC time.
                var delay = DateTime.UtcNow - LastRateUsPopup;
                if (WasGameRatedByUser == false && delay.TotalSeconds > DBs.CommonSettings.DelayBetweenRateUsPopups)
                    return true;
            }
            return false;
        }
    }

    public static bool WasGameRatedByUser
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(WasGameRatedByUser_KEY, 0));
        set => PlayerPrefs.SetInt(WasGameRatedByUser_KEY, Convert.ToInt32(value));
    }

    /// <summary>
    /// Floats use PlayerPrefs' own float storage and read 0 when nothing was stored.
    /// </summary>
    public static float EcpmStatic { get => PlayerPrefs.GetFloat(ECPM_STATIC, 0); set => PlayerPrefs.SetFloat(ECPM_STATIC, value); }

    public static float EcpmRewarded { get => PlayerPrefs.GetFloat(ECPM_REWARDED, 0); set => PlayerPrefs.SetFloat(ECPM_REWARDED, value); }

    /// <summary>
    /// The HTTP status codes are kept as plain ints and read 0 when nothing was stored.
    /// </summary>
    public static int HerokuHttpCode { get => PlayerPrefs.GetInt(HEROKU_HTTP_CODE, 0); set => PlayerPrefs.SetInt(HEROKU_HTTP_CODE, value); }

    public static int S3StaticHttpCode { get => PlayerPrefs.GetInt(S3_STATIC_HTTP_CODE, 0); set => PlayerPrefs.SetInt(S3_STATIC_HTTP_CODE, value); }

    public static int S3VideoHttpCode { get => PlayerPrefs.GetInt(S3_VIDEO_HTTP_CODE, 0); set => PlayerPrefs.SetInt(S3_VIDEO_HTTP_CODE, value); }

    /// <summary>
    /// These int counters and times also read 0 on a new device, and nothing here bounds them.
    /// </summary>
    public static int SessionTime { get => PlayerPrefs.GetInt(SESSION_TIME_KEY, 0); set => PlayerPrefs.SetInt(SESSION_TIME_KEY, value); }

    public static int MaxRetentionDay { get => PlayerPrefs.GetInt(MAX_RETENTION_DAY_KEY, 0); set => PlayerPrefs.SetInt(MAX_RETENTION_DAY_KEY, value); }

    public static int TotalAppRunTimes { get => PlayerPrefs.GetInt(TOTAL_APP_RUN_TIMES_KEY, 0); set => PlayerPrefs.SetInt(TOTAL_APP_RUN_TIMES_KEY, value); }

    public static int SpeedUpDisplayedCount { get => PlayerPrefs.GetInt(SpeedUpDisplayedCount_KEY, 0); set => PlayerPrefs.SetInt(SpeedUpDisplayedCount_KEY, value); }

    public static int SpeedUpCollectedCount { get => PlayerPrefs.GetInt(SpeedUpCollectedCount_KEY, 0); set => PlayerPrefs.SetInt(SpeedUpCollectedCount_KEY, value); }

    public static DateTime LastSaveTime
    {
        // A missing key falls back to the formatted current local time at the moment of reading,
        // so an unset LastSaveTime, LastSpeedUpPopup or InstallTime looks like "now" instead of
        // failing.
        get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(LAST_SAVE_TIME_KEY, DateTime.Now.IndependentFormat()));
        set => PlayerPrefs.SetString(LAST_SAVE_TIME_KEY, value.IndependentFormat());
    }

    public static DateTime LastSpeedUpPopup
    {
        get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(LAST_SPEED_UP_POPUP_KEY, DateTime.Now.IndependentFormat()));
        set => PlayerPrefs.SetString(LAST_SPEED_UP_POPUP_KEY, value.IndependentFormat());
    }

    public static DateTime InstallTime
    {
        get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(INSTALL_TIME_KEY, DateTime.Now.IndependentFormat()));
        set => PlayerPrefs.SetString(INSTALL_TIME_KEY, value.IndependentFormat());
    }

    public static DateTime LastTimeAdShowed
    {
        // From here on the missing-key fallback is DateTime.UtcNow, not local DateTime.Now, so
        // these defaults differ from the three properties above by the device's UTC offset.
        get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(LAST_TIME_AD_SHOWED_KEY, DateTime.UtcNow.IndependentFormat()));
        set => PlayerPrefs.SetString(LAST_TIME_AD_SHOWED_KEY, value.IndependentFormat());
    }

    public static DateTime AppStartedTime
    {
        get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(APP_STARTED_TIME_KEY, DateTime.UtcNow.IndependentFormat()));
        set => PlayerPrefs.SetString(APP_STARTED_TIME_KEY, value.IndependentFormat());
    }

    public static DateTime NextCloudLoadTime { get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(NextCloudLoadTime_KEY, DateTime.UtcNow.IndependentFormat())); set => PlayerPrefs.SetString(NextCloudLoadTime_KEY, value.IndependentFormat()); }

    public static DateTime LastRateUsPopup { get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(LastRateUsPopup_KEY, DateTime.UtcNow.IndependentFormat())); set => PlayerPrefs.SetString(LastRateUsPopup_KEY, value.IndependentFormat()); }

    public static DateTime SpeedUpButtonDisplayedTime { get => CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(SpeedUpButtonDisplayedTime_KEY, DateTime.UtcNow.IndependentFormat())); set => PlayerPrefs.SetString(SpeedUpButtonDisplayedTime_KEY, value.IndependentFormat()); }

    public static DateTime EcpmDownloadedDate
    {
        get
        {
            // Unlike the dates above, this one is written with DateTime.ToString and read with
            // DateTime.Parse, both culture-dependent; the null default lets a missing key and an
            // empty string share one branch returning 1970-01-01 midnight, and text Parse cannot
            // read throws FormatException.
            string timeString = PlayerPrefs.GetString(ECPM_DOWNLOADED_DATE, null);
            if (timeString != null && timeString.Length > 0)
            {
                return DateTime.Parse(timeString);
            }
            return new DateTime(1970, 1, 1, 0, 0, 0, 0);
        }
        set => PlayerPrefs.SetString(ECPM_DOWNLOADED_DATE, value.ToString());
    }

    /// <summary>
    /// Same string storage and 1970-01-01 fallback as EcpmDownloadedDate, under the NOTIF_TIME key.
    /// </summary>
    public static DateTime NotificationDate
    {
        get
        {
            string timeString = PlayerPrefs.GetString(NOTIF_TIME, null);
            if (timeString != null && timeString.Length > 0)
            {
                return DateTime.Parse(timeString);
            }
            return new DateTime(1970, 1, 1, 0, 0, 0, 0);
        }
        set => PlayerPrefs.SetString(NOTIF_TIME, value.ToString());
    }

    public static TimeSpan TotalGameplayTime
    {
        get
        {
            // TimeSpan.ToString writes the constant format, for example 1.02:30:00 for one day,
            // two hours and thirty minutes, which TimeSpan.Parse reads back; a missing or empty
            // value gives a zero span.
            string time = PlayerPrefs.GetString(TOTAL_GAMEPLAY_TIME_KEY, null);
            if (time != null && time.Length > 0)
            {
                return TimeSpan.Parse(time);
            }
            return TimeSpan.FromHours(0);
        }
        set => PlayerPrefs.SetString(TOTAL_GAMEPLAY_TIME_KEY, value.ToString());
    }

    public static TimeSpan TotalTimeInApp
    {
        get
        {
            string time = PlayerPrefs.GetString(TOTAL_TIME_IN_APP_KEY, null);
            if (time != null && time.Length > 0)
            {
                return TimeSpan.Parse(time);
            }
            return TimeSpan.FromHours(0);
        }
        set => PlayerPrefs.SetString(TOTAL_TIME_IN_APP_KEY, value.ToString());
    }

    public static double SkipTime { get => Convert.ToDouble(PlayerPrefs.GetString(SKIP_TIME_KEY, "0")); set => PlayerPrefs.SetString(SKIP_TIME_KEY, Convert.ToString(value)); }

    public static double LastFortuneWheelAngle { get => Convert.ToDouble(PlayerPrefs.GetString(LAST_FORTUNE_WHEEL_ANGLE_KEY, "0")); set => PlayerPrefs.SetString(LAST_FORTUNE_WHEEL_ANGLE_KEY, Convert.ToString(value)); }

    /// <summary>
    /// Missing string keys read as empty, so an unset key cannot be told apart from a stored empty
    /// string.
    /// </summary>
    public static string EcpmCountryCode { get => PlayerPrefs.GetString(ECPM_COUNTRY_CODE, string.Empty); set => PlayerPrefs.SetString(ECPM_COUNTRY_CODE, value); }

    public static string NotificationJsonString { get => PlayerPrefs.GetString(NOTIFICATION_JSON_STRING, string.Empty); set => PlayerPrefs.SetString(NOTIFICATION_JSON_STRING, value); }

    public static string NotifLastDownloadedFolder { get => PlayerPrefs.GetString(NOTIF_LAST_DOWNLOADED_FOLDER, string.Empty); set => PlayerPrefs.SetString(NOTIF_LAST_DOWNLOADED_FOLDER, value); }

    public static string NotifFolderToDownload { get => PlayerPrefs.GetString(NOTIF_FOLDER_TO_DOWNLOAD, string.Empty); set => PlayerPrefs.SetString(NOTIF_FOLDER_TO_DOWNLOAD, value); }

    public static string BuildingProgressTracker { get => PlayerPrefs.GetString(BUILDINGS_PROGRESS_TRACKER_KEY, string.Empty); set => PlayerPrefs.SetString(BUILDINGS_PROGRESS_TRACKER_KEY, value); }

    public static IdleSpaceUI.BookmarkType CurrentBookmark
    {
        // Enums are stored as their int value; a missing key casts 0, which gives the BookmarkType
        // member with value 0, or an unnamed enum value if none has it.
        get => (IdleSpaceUI.BookmarkType)PlayerPrefs.GetInt(LAST_OPENED_BOOKMARK_KEY, 0);
        set => PlayerPrefs.SetInt(LAST_OPENED_BOOKMARK_KEY, (int)value);
    }

    /// <summary>
    /// Stored as an int like CurrentBookmark, so renumbering or reordering MultiBuyMultiplier
    /// members changes which member an already stored value maps to.
    /// </summary>
    public static MultiBuyMultiplier CurrentMultiBuyMultiplier { get => (MultiBuyMultiplier)PlayerPrefs.GetInt(CURRENT_MULTI_BUY_MULTIPLIER_KEY, 0); set => PlayerPrefs.SetInt(CURRENT_MULTI_BUY_MULTIPLIER_KEY, (int)value); }
    #endregion
}
