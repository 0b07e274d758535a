/*
 * Fetches Firebase Remote Config once at startup, sets the static flags that RVAccess reads, then
 * hands control to GlobalInitializer. Outside the editor, the coroutine started in Awake polls the
 * fetch task each frame for up to two seconds. On success it activates the fetched values, and in
 * every case it picks an analytics action describing the outcome. In the editor no fetch happens,
 * so settings keep their defaults. After one more frame the chosen action is passed to
 * GlobalInitializer.Init, which runs it once the globals are spawned.
 */
using Firebase;
using Firebase.RemoteConfig;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;

namespace RV
{
    public class RVPlugin : MonoBehaviour
    {
        [Required]
        [SerializeField] private GlobalInitializer globalInitializer;

        private static bool isInitialized;
        private static bool isRemoteConfig = false;

        /// <summary>
        /// Zero cache expiration makes the fetch request fresh values from the server instead of
        /// reusing cached ones.
        /// </summary>
        private const float CONFIG_EXPIRATION_TIME_IN_SECONDS = 0;
        /// <summary>
        /// Integer division gives exactly 2 seconds.
        /// </summary>
        private const float FETCH_TIMEOUT = 2000 / 1000; // Miliseconds to seconds

        private static Action fb;
        private static Action fc;
        private static Action fd;

        private Action reportAnalyticsEvent = () => { };

        public static bool IsRemoteConfig => isRemoteConfig;
        public static bool IsInitialized => isInitialized;

        private void Awake()
        {
            StartCoroutine(FetchRemoteConfig());
        }

        private IEnumerator FetchRemoteConfig()
        {
            if (!PlatformRecognition.IsEditor)
            {
                var fetchTask = FirebaseRemoteConfig.FetchAsync(TimeSpan.FromSeconds(CONFIG_EXPIRATION_TIME_IN_SECONDS));
                var timer = Stopwatch.StartNew();

                // A fetch still running at the timeout is abandoned: the failure path runs and
                // that task is never activated here.
                while (!fetchTask.IsCanceled && !fetchTask.IsCompleted && !fetchTask.IsFaulted && timer.Elapsed.TotalSeconds < FETCH_TIMEOUT)
                {
                    yield return null;
                }

                if (fetchTask.IsFaulted || fetchTask.IsCanceled || !fetchTask.IsCompleted)
                {
                    reportAnalyticsEvent = () => { SelbeDor.RVAnalytics.Failed.FailedOnFetch.LogEvent(); };
                    isRemoteConfig = false;
                    OnInitialized();
                    "FATAL ERROR".DebugLog("JBTEST");
                }
                else
                {
                    OnTaskEnded();
                }
            }
            else
            {
                OnInitialized();
            }

            yield return null;
            globalInitializer.Init(reportAnalyticsEvent);
        }

        private void OnTaskEnded()
        {
            if (FirebaseRemoteConfig.ActivateFetched())
            {
                "FETCH SUCCESS".DebugLog("JBTEST");
                isRemoteConfig = true;
                reportAnalyticsEvent = () => { SelbeDor.RVAnalytics.Success.Fetched.LogEvent(); };
            }
            else
            {
                "FETCH FAIL".DebugLog("JBTEST");
                isRemoteConfig = false;
                reportAnalyticsEvent = () => { SelbeDor.RVAnalytics.Failed.FailedOnActivate.LogEvent(); };
            }

            OnInitialized();
        }

        private void OnInitialized()
        {
            isInitialized = true;
        }
    }
}
