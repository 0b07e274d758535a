/*
 * Collects analytics events for one app run into a current EventsPack, which EventUploader takes
 * and replaces. On wake it fixes the bundle id, the version, a new session GUID and a user id. The
 * static LogEvent overloads go through Instance to append an event to the current pack and fill in
 * its fields. GetPackToUpload returns the pack only when it holds events, and CreateNewEventsPack
 * starts an empty one with the same identity fields.
 */
using RV;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeDor.MicroAnalytics
{
    class MicroAnalytics : Singleton<MicroAnalytics>
    {
        EventsPack currentEventsPack;

        static string USER_ID_KEY = "MICROANALYTICS_USER_ID";
        string userID;
        string gameBundleID;
        string appVersion;
        string sessionID;

        bool isDebugMode { get { return DBs.BuildSettingsDB.MicroAnalyticsSettings.debugMode; } }

        protected override void Awakened()
        {
            gameBundleID = Application.identifier;
            appVersion = Application.version;
            // A new session GUID is made each time the singleton wakes, and all packs of that run
            // share it.
            sessionID = Guid.NewGuid().ToString();
            if (PlatformRecognition.IsEditor)
            {
                userID = "EDITOR_TEST_USER";
            }
            else if (isDebugMode)
            {
                if (PlatformRecognition.IsAndroidDevice)
                {
                    userID = "ANDROID_TEST_USER";
                }
                else if (PlatformRecognition.IsAppleDevice)
                {
                    userID = "APPLE_TEST_USER";
                }
                else
                {
                    userID = "STRANGE_DEVICE_TEST_USER";
                }
            }
            else
            {
                // The empty-string default marks a user id that was never stored; a new id is then
                // generated once and kept in PlayerPrefs for later runs.
                userID = PlayerPrefs.GetString(USER_ID_KEY, string.Empty);
                if (userID.Equals(string.Empty) || userID == null)
                {
                    userID = CommonMethods.GetUserID();
                    PlayerPrefs.SetString(USER_ID_KEY, userID);
                }
            }

            CreateNewEventsPack();
        }

        public void CreateNewEventsPack()
        {
            currentEventsPack = new EventsPack(
                userID,
                gameBundleID,
                appVersion,      
                sessionID
                );
        }

        private static Event CreateEvent(string category, string action, string label)
        {
            var ev = Instance.CreateEventImpl();

            // A null category, action or label leaves that key out of the event instead of writing
            // it.
            if (category != null)
            {
                ev.Add("category", category);
            }
            if (action != null)
            {
                ev.Add("action", action);
            }
            if (label != null)
            {
                ev.Add("label", label);
            }

            return ev;
        }

        private static Event CreateEvent(string category, string action, string label, Dictionary<string, object> dictionary)
        {
            var ev = CreateEvent(category, action, label);

            if (dictionary != null)
            {
                // Dictionary entries are added after the fixed fields, so a key such as "label"
                // would overwrite them.
                foreach (var pair in dictionary)
                {
                    ev.Add(pair.Key, pair.Value);
                }
            }

            return ev;
        }

        private static Event CreateEvent(string category, string action, string label, float value, Dictionary<string, object> dictionary)
        {
            var ev = CreateEvent(category, action, label, dictionary);
            // value goes in last and wins over any "value" entry from the dictionary.
            ev.Add("value", value);

            return ev;
        }

        public static void LogEvent(string category, string action, string label, Dictionary<string, object> dictionary = null)
        {
            CreateEvent(category, action, label, dictionary);
        }

        public static void LogEvent(string category, string action, string label, float value, Dictionary<string, object> dictionary = null)
        {
            CreateEvent(category, action, label, value, dictionary);
        }

        private Event CreateEventImpl()
        {
            return currentEventsPack.CreateEvent();
        }

        public EventsPack GetPackToUpload(bool willSendInBG = false)
        {
            // Empty packs return null so the uploader skips them; a non-empty pack first has every
            // event's BG flag set. The pack stays current until CreateNewEventsPack is called.
            if (currentEventsPack.Length > 0)
            {
                currentEventsPack.SetInBGWillSend(willSendInBG);
            }
            return currentEventsPack.Length > 0 ? currentEventsPack : null;  
        }
    }
}
