/*
 * Drives interstitial ads through the IronSource SDK agent. InitSdk sets up the SDK, and the
 * static IronSourceEvents events feed handlers that are subscribed only while this component is
 * enabled. Each outcome is logged as an analytics event. Both closes and failed shows send
 * AdsClosedCallback to the other components on this GameObject. Failed loads schedule a new load
 * whose delay depends on connectivity and a failure-streak counter, and the banner members are
 * no-ops that report nothing loaded.
 */
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class IronSourceObject : MonoBehaviour, IAdEvents
    {
        
        /// <summary>
        /// Length of the current streak of failed loads under one connectivity state, capped at 20
        /// and reset to 1 when connectivity flips.
        /// </summary>
        private int fetchFailedCounter;

        private volatile string errorDesc = string.Empty;
        
        /// <summary>
        /// Connectivity seen at the previous failed load; starting at true means the first failure
        /// while online restarts the streak at 1.
        /// </summary>
        private bool lastNoInternet = true;
    
        public void InitSdk(string id, string bannerId)
        {
            // A separate GameObject carries IronSourceEvents, whose static events OnEnable
            // subscribes to. bannerId is not used, and only the rewarded-video and interstitial
            // units are initialized.
            new GameObject().AddComponent<IronSourceEvents>();

            IronSource.Agent.init(id
                , new string[] { IronSourceAdUnits.REWARDED_VIDEO
                , IronSourceAdUnits.INTERSTITIAL });
            
            if (Debug.isDebugBuild)
            {  
                // Integration validation runs only in debug builds, four seconds after init.
                Invoke(nameof(ValidateMediators), 4.0f);
            }
        }

        private void ValidateMediators()
        {
            Debug.Log("XXXXXXXX");
            IronSource.Agent.validateIntegration();
        }
 
        void OnEnable()
        {            
            // Subscribing here and unsubscribing in OnDisable keeps the static events from calling
            // into a disabled or destroyed component.
            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        }
        
        void OnDisable()
        {
            IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
        }
        
        void OnApplicationPause(bool isPaused)
        {
            IronSource.Agent.onApplicationPause(isPaused);
        }

        public void ApplicationQuitRequest()
        {
            Application.Quit();
        }

        public bool IsFullScreenAdLoaded()
        {
            return IronSource.Agent.isInterstitialReady();
        }

        public void ShowFullscreenAd()
        {
            SelbeDor.MediationTest.IronSource_Interstitial.ShowAd.LogEvent();

            IronSource.Agent.showInterstitial();
        }

        public void RequestInterstitial()
        {
            IronSource.Agent.loadInterstitial(); 
        }
    
        void InterstitialAdLoadFailedEvent (IronSourceError error)
        {            
            PerformFetchFailed();
            errorDesc = "Code : " + error.getCode() + "/" + error.getErrorCode() + " desc: " + error.getDescription();
            Debug.Log("SuperSonic:LoadFailed " + errorDesc);
        }
        
        void InterstitialAdShowSucceededEvent ()
        {            
            Debug.Log("SuperSonic:Show");
        }
                
        void InterstitialAdShowFailedEvent (IronSourceError error)
        {            
            // A failed show is still treated as a close, so the listener waiting on
            // AdsClosedCallback is released and the game can continue.
            PerformShowAdFailed();
            PerformClose();
            Debug.Log("SuperSonic:FailedShow " + error.getDescription()+ "::" + error.getCode());
        }
        
        void InterstitialAdClickedEvent ()
        {            
            PerformClick();
            Debug.Log("SuperSonic:AdClicked");
        }
        
        void InterstitialAdClosedEvent ()
        {
            PerformClose();
        }        
        
        void InterstitialAdReadyEvent ()
        {
            PerformFetchSuccess();
            Debug.Log("SuperSonic:Fetched");
        }
        
        void InterstitialAdOpenedEvent ()
        {            
            Debug.Log("SuperSonic:Opened");
        }
        
        private void PerformClose()
        {
            Debug.Log("SuperSonic:Close");
            SelbeDor.MediationTest.IronSource_Interstitial.Closed.LogEvent();
            // RequireReceiver makes Unity log an error if no component on this GameObject has an
            // AdsClosedCallback method.
            SendMessage("AdsClosedCallback", SendMessageOptions.RequireReceiver);
        }

        private void PerformFetchFailed()
        {
            // The increment stops at 20, but the branches below may then override the count with
            // 1.
            if (fetchFailedCounter < 20)
            {
                fetchFailedCounter++;
            }

            if (Singleton<NetworkChecker>.Instance.p_isConnectedToInternet == true)
            {
                if (lastNoInternet == true)
                {
                    fetchFailedCounter = 1;
                }
                
                lastNoInternet = false;
                SelbeDor.MediationTest.IronSource_Interstitial.FetchFailed.LogEvent(fetchFailedCounter);
            }
            else
            {

                if (lastNoInternet == false)
                {
                    fetchFailedCounter = 1;
                }

                lastNoInternet = true;
                SelbeDor.MediationTest.IronSource_Interstitial.FetchFailedNoInternet.LogEvent(fetchFailedCounter);
            }
            // Retries by invoking this component's RequestInterstitial by name. The wait is 10
            // seconds while online with fewer than five straight failures, and 60 seconds
            // otherwise. Traced from startup while online: failures one to four give counters 1 to
            // 4 and 10-second retries, and the fifth gives 5 and a 60-second retry. Going offline
            // resets the count to 1, and every retry then waits 60 seconds.
            Invoke("RequestInterstitial", Singleton<NetworkChecker>.Instance.p_isConnectedToInternet == true && fetchFailedCounter < 5 ? 10f : 60f);
        }
        
        private void PerformClick()
        {
            SelbeDor.MediationTest.IronSource_Interstitial.Clicked.LogEvent();
        }
        
        private void PerformFetchSuccess()
        {
            SelbeDor.MediationTest.IronSource_Interstitial.Fetched.LogEvent();
        }
        
        private void PerformShowAdFailed()
        {
            SelbeDor.MediationTest.IronSource_Interstitial.ShowAdFailed.LogEvent();
        }

        public bool IsBannerLoaded()
        {
            return false;
        }

        public void ShowBannerAd()
        {
        }

        public void HideBannerAd()
        {
        }

        public void RequestBanner()
        {
        }
    }
}
