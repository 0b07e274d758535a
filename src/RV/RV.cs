/*
 * Exposes game settings as static properties backed by Firebase Remote Config keys, each with a
 * string default. Every read calls RVAccess.GetValue, which yields an RVData holding the remote
 * string only when RVPlugin reports initialization and an activated config, and the default
 * otherwise. RVData converts that text on demand through implicit operators, retrying with the
 * default when parsing fails and ending at false or zero when both fail. Nothing is cached, so
 * each property access reads the config again.
 */
using Firebase;
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

namespace RV
{
    /// <summary>
    /// Each property's declared type picks the RVData implicit operator, so a bool property parses
    /// "true"/"false" and an int property accepts whole numbers only.
    /// </summary>
    public class RV
    {
        public static bool SettingsStatsTextBolded => RVAccess.GetValue("SettingsStatsTextBolded", "true");

        public static string DebugTestValue1 => RVAccess.GetValue("DebugKey", "default");
        public static string DebugTestValue2 => RVAccess.GetValue("NieMamTakiegoKlucza", "brakKlucza");

        public static bool EnableNotifications => RVAccess.GetValue("EnableNotifications", "true");
        /// <summary>
        /// Splits a semicolon-separated list of seconds into integers, skipping the empty pieces
        /// left by a trailing or doubled separator.
        /// </summary>
        public static List<int> LocalNotificationSeconds
        {
            get
            {
                List<int> seconds = new List<int>();

                try
                {
                    string phrase = RVAccess.GetValue("LocalNotificationSeconds", "86400;260000;604800;1209600;2592000");
                    string[] words = phrase.Split(';');

                    foreach (var word in words)
                    {
                        if (!string.IsNullOrEmpty(word))
                        {
                            // int.Parse throws on a non-numeric or out-of-range piece, which ends
                            // the loop, so "60;abc;120" yields only [60].
                            seconds.Add(int.Parse(word));
                        }
                    }
                }
                catch (Exception e)
                {
                    // The failure is only logged; the caller still gets the partial list, which is
                    // empty if the first piece is bad.
                    Debug.LogWarning(e.Message);
                }

                return seconds;
            }
        }

        public static string NotificationAssetsURL => RVAccess.GetValue("NotificationAssetsURL", "https://assets.example/notification");
        public static string BaseEcpmURL => RVAccess.GetValue("BaseEcpmURL", "https://assets.example/mediation");
        public static string CountryURL => RVAccess.GetValue("CountryURL", "https://api.example/api/v1/geo/country_code");

        /// <summary>
        /// Floats parse with the invariant culture, so a remote value like "1.5" reads the same
        /// under every device locale.
        /// </summary>
        public static float EcpmStaticGlobalModifier => RVAccess.GetValue("EcpmStaticGlobalModifier", "1");
        public static float EcpmRewardedGlobalModifier => RVAccess.GetValue("EcpmRewardedGlobalModifier", "1");

        /// <summary>
        /// Ints go through a long parse, so "120.5" fails and falls back to the default 120.
        /// </summary>
        public static int AdsFreeTimeAfterAppInstalled => RVAccess.GetValue("AdsFreeTimeAfterAppInstalled", "120");
        public static int AdsFreeTimeAfterAppStarted => RVAccess.GetValue("AdsFreeTimeAfterAppStarted", "60");
        public static int AdsFreeTimeAfterLastInterstitialShowed => RVAccess.GetValue("AdsFreeTimeAfterLastInterstitialShowed", "120");

        public static bool IsMicroAnalyticsEnabled => RVAccess.GetValue("MA_Enable", "true");
        public static int MicroAnalyticsSendTimeSpan => RVAccess.GetValue("MA_SendTimeSpan", "60");
        public static int MicroAnalyticsPacksLimit => RVAccess.GetValue("MA_PacksLimit", "5");
        public static string MicroAnalyticsURL => RVAccess.GetValue("MA_URL", "https://microanalytics.example/events");

        public static int GemsStackPremiumCashAmountToAdd => RVAccess.GetValue("PremiumCashToAdd_GemsStack", "10");
        public static int TimeSkipperDaysToSkip => RVAccess.GetValue("TimeSkipperDaysToSkip", "7");
        public static int ClockAcceleratorMinutesToSkip => RVAccess.GetValue("ClockAcceleratorMinutesToSkip", "30");


        public static bool EconomyExperimentEnabled => RVAccess.GetValue("EconomyExperimentEnabled", "false");
        public static bool OnboardingSpeedUpFrequencyExperimentEnabled => RVAccess.GetValue("OnboardingSpeedUpFrequencyExperimentEnabled", "true");
        public static bool StoryNotesDisplayingExperimentEnabled => RVAccess.GetValue("StoryNotesDisplayingExperimentEnabled", "true");
        public static bool NotificationExperimentEnabled => RVAccess.GetValue("NotificationExperimentEnabled", "true");
        public static bool NotificationVisualisationExperimentEnabled => RVAccess.GetValue("NotificationVisualisationExperimentEnabled", "true");

        private static int PremiumProductPocketBooster => RVAccess.GetValue("PremiumProduct_PocketBooster", "20");
        private static int PremiumProductExtraEngineers => RVAccess.GetValue("PremiumProduct_ExtraEngineers", "100");
        private static int PremiumProductTimeSkipper => RVAccess.GetValue("PremiumProduct_TimeSkipper", "125");

        private static int PremiumCashToAddWallet => RVAccess.GetValue("PremiumCashToAdd_Wallet", "550");
        private static int PremiumCashToAddBackpack => RVAccess.GetValue("PremiumCashToAdd_Backpack", "1150");
        private static int PremiumCashToAddTreasureChest => RVAccess.GetValue("PremiumCashToAdd_TreasureChest", "2400");

        /// <summary>
        /// Any enum value without a case throws, so a new shop product also needs a case and key
        /// here.
        /// </summary>
        public static int PremiumProductCost(PremiumShopProduct product)
        {
            switch (product)
            {
                case PremiumShopProduct.PocketBooster: return PremiumProductPocketBooster;
                case PremiumShopProduct.ExtraEngineers: return PremiumProductExtraEngineers;
                case PremiumShopProduct.TimeSkipper: return PremiumProductTimeSkipper;
                default: throw new Exception($"RV does't contain information for key: {product.ToString()}");
            }
        }

        public static int PremiumCashAmountToAdd(InAppProduct product)
        {
            switch (product)
            {
                case InAppProduct.Wallet: return PremiumCashToAddWallet;
                case InAppProduct.Backpack: return PremiumCashToAddBackpack;
                case InAppProduct.TreasureChest: return PremiumCashToAddTreasureChest;
                default: throw new Exception($"RV does't contain information for key: {product.ToString()}");
            }
        }



    }

    /// <summary>
    /// Resolves one key to an RVData, choosing between the remote string and the default.
    /// </summary>
    public class RVAccess
    {
        public static RVData GetValue(string key, string defaultValue)
        {
            // Before RVPlugin sets its initialized flag, the read logs an error and returns the
            // default.
            if (RVPlugin.IsInitialized)
            {
                ConfigValue configValue = FirebaseRemoteConfig.GetValue(key);

                // Remote config is inactive in the editor and after a failed fetch or activation;
                // the fetched config value is then discarded.
                if (RVPlugin.IsRemoteConfig)
                {
                    // The constructor swaps in the default when the remote string is null or
                    // empty.
                    return new RVData(configValue.StringValue, defaultValue);
                }
                else
                {
                    return new RVData(defaultValue);
                }
            }
            else
            {
                Debug.LogError("RVAccess. Value reading before RV initialized. Fix request order!");
                return new RVData(defaultValue);
            }
        }
    }

    /// <summary>
    /// Stores the setting text plus its default and parses on each conversion; no parse result is
    /// kept.
    /// </summary>
    public class RVData
    {
        private string defaultValue;

        private string stringValue;
        private bool boolValue;
        private long longValue;
        private double doubleValue;
        private int intValue;
        private float floatValue;

        /// <summary>
        /// Text and default are the same string here, so a failed parse retries identical input and
        /// ends at false or 0.
        /// </summary>
        public RVData(string defaultValue)
        {
            // A null or empty default becomes the empty string, which the bool and number
            // conversions reject.
            if (string.IsNullOrEmpty(defaultValue))
            {
                defaultValue = string.Empty;
                Debug.LogError("RVData. Default value is empty or null!");
            }

            stringValue = defaultValue;
            this.defaultValue = defaultValue;
        }

        public RVData(string stringValue, string defaultValue)
        {
            // This runs before the default is normalized, so if both are null the text stays null;
            // Convert turns null into false or 0 without throwing.
            if (string.IsNullOrEmpty(stringValue))
            {
                stringValue = defaultValue;
                Debug.LogError("RVData. Value is empty or null!");
            }

            if (string.IsNullOrEmpty(defaultValue))
            {
                defaultValue = string.Empty;
                Debug.LogError("RVData. Default value is empty or null!");
            }

            this.stringValue = stringValue;
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Returns the text as is, with no fallback even when it would not parse as any other type.
        /// </summary>
        public static implicit operator string(RVData d) => d.stringValue;
        public static implicit operator bool(RVData d) => d.ToBoolean();
        public static implicit operator long(RVData d) => d.ToLong();
        public static implicit operator double(RVData d) => d.ToDouble();
        public static implicit operator int(RVData d) => d.ToInt();
        public static implicit operator float(RVData d) => d.ToFloat();

        /// <summary>
        /// Convert.ToBoolean accepts only "true" or "false" in any letter case, so "1" or "yes"
        /// fall through to the default.
        /// </summary>
        private bool ToBoolean()
        {
            bool result = false;

            try
            {
                result = Convert.ToBoolean(stringValue);
            }
            catch
            {
                Debug.LogError($"RVData. Parsing value: {stringValue} to boolean failed!");

                try
                {
                    result = Convert.ToBoolean(defaultValue);
                }
                catch
                {
                    Debug.LogError($"RVData. Parsing default value: {defaultValue} to boolean failed!");
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the current culture; decimals and values beyond the long range fail, e.g. text
        /// "abc" with default "7" gives 7.
        /// </summary>
        private long ToLong()
        {
            long result = 0;

            try
            {
                result = Convert.ToInt64(stringValue);
            }
            catch
            {
                Debug.LogError($"RVData. Parsing value: {stringValue} to long failed!");

                try
                {
                    result = Convert.ToInt64(defaultValue);
                }
                catch
                {
                    Debug.LogError($"RVData. Parsing default value: {defaultValue} to long failed!");
                }
            }

            return result;
        }

        private double ToDouble()
        {
            double result = 0;

            try
            {
                result = Convert.ToDouble(stringValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                Debug.LogError($"RVData. Parsing value: {stringValue} to double failed!");

                try
                {
                    result = Convert.ToDouble(defaultValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    Debug.LogError($"RVData. Parsing default value: {defaultValue} to double failed!");
                }
            }

            return result;
        }

        /// <summary>
        /// Whole-number parsing goes through long, so fractional text fails before the cast to int.
        /// </summary>
        private int ToInt() => (int)ToLong();
        /// <summary>
        /// Narrowing from double loses digits beyond float precision.
        /// </summary>
        private float ToFloat() => (float)ToDouble();
    }
}
