/*
 * Plays IronSource rewarded videos and turns the SDK's separate open, reward, close and
 * show-failure events into one callback result. ShowRewardAd arms the per-show state, and the
 * rewarded event sets isRewarded. The close path either reports success at once or waits briefly,
 * so a reward that arrives after the close can still count. If the app resumes from a pause while
 * no close has come, a fallback closes the show after 2.5 seconds. Failed loads are logged with
 * the same connectivity-aware streak counter as interstitials.
 */
using System;
using UnityEngine;
using System.Collections;

namespace JalvoVio.Internal.Ads
{
    public class IronSourceRewardAd : MonoBehaviour, IRewardAd
    {
        /// <summary>
        /// True from a show until its close is handled; lets the resume fallback tell whether a
        /// close is still owed.
        /// </summary>
        private bool adClosedNotInvoked;
        private bool isRewarded;
        private Action<bool> onFinishCallback;

        private int fetchFailedCounter;
        
        /// <summary>
        /// Guards the caller's callback so it fires at most once per show, even when the close path
        /// runs more than once.
        /// </summary>
        private bool notified;

        private string errorDesc = string.Empty;
        
        private bool lastNoInternet = true;
        
        public bool IsReady => IronSource.Agent.isRewardedVideoAvailable();

        public void InitializeAndRequest(string id)
        {
        }

        void OnEnable()
        {
            IronSourceEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoShowFailEvent;
        }

        void OnDisable()
        {
            IronSourceEvents.onRewardedVideoAdOpenedEvent -= OnRewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent -= OnRewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent -= OnRewardedVideoShowFailEvent;
        }

        /// <summary>
        /// Runs after the 0.8-second delay; by then a late rewarded event may have set isRewarded,
        /// so the reported value reflects it.
        /// </summary>
        private void NotifyResult()
        {
            if (notified == false)
            {
                SelbeDor.MediationTest.IronSource_Rewarded.Closed.LogEvent(this.isRewarded == true ? 1 : 0);
                
                Debug.Log("RewardSonic: OnAdClosed2");
                
                onFinishCallback(isRewarded);
                notified = true;
            }
        }
        
        private void InvokeCloseIfNeeded()
        {
            // Runs only if no close was handled since the show started, so the resume fallback
            // does nothing after a normal close.
            if (adClosedNotInvoked)
            {
                adClosedNotInvoked = false;
                PerformOnAdClosed();
            }
        }
        
        void VideoAvailabilityChangedEvent(bool canShowAd)
        {
            if (canShowAd)
            {
                PerformOnAdLoaded();
            }
            else
            {
                // Availability dropping to false is counted as a failed load; unlike the
                // interstitial path, no retry is scheduled here.
                PerformOnAdFailedToLoad();
            }
        }
        
        void OnRewardedVideoShowFailEvent (IronSourceError error)
        {
            this.errorDesc = "Code : " + error.getCode() + "/" + error.getErrorCode() + " desc: " + error.getDescription();
            // A failed show goes through the close path, which, with no reward, reports false
            // after the 0.8-second delay.
            PerformOnAdFailedToShow();
            PerformOnAdClosed();
        }
        
        // Invoked when the RewardedVideo ad view has opened.
        void OnRewardedVideoAdOpenedEvent()
        {
            PerformOnAdOpening();
        }
 
        // Invoked when the user completed the video and should be rewarded.
        // @param placement: placement - the Placement object contains the reward data.
        void OnRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
        {
            PerformOnAdRewarded();
        }
        
        // Invoked when the RewardedVideo ad view is about to be closed.
        // Your activity will now regain its focus.
        void OnRewardedVideoAdClosedEvent()
        {
            PerformOnAdClosed();
        }

        private void LoadAd()
        {
        }

        public void ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            // When the ad is not ready, the callback gets false synchronously and no per-show
            // state changes.
            if (IsReady)
            {
                this.onFinishCallback = onFinishCallback;
                                
                SelbeDor.MediationTest.IronSource_Rewarded.ShowVideo.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet == true ? 1 : 0);
                
                // These resets happen before showRewardedVideo so that events for this show see
                // fresh state.
                notified = false;
                
                this.adClosedNotInvoked = true;
                this.isRewarded = false;
                IronSource.Agent.showRewardedVideo();
            }
            else
            {
                onFinishCallback(false);
            }
        }

        private void OnApplicationPause(bool paused)
        {
            Debug.Log("RewardSonic: OnApplicationPause:" + paused);
            // Only a resume with a close still owed starts the fallback; the 2.5-second wait
            // leaves room for the SDK's own close event to arrive first.
            if (!paused && adClosedNotInvoked)
            {
                StartCoroutine(RealTimeInvoke(()=> InvokeCloseIfNeeded(), 2.5f));
            }
        }

        IEnumerator RealTimeInvoke(Action func, float duration)
        {
            // Progress runs from 0 to 1 on unscaled frame time, so the wait ignores
            // Time.timeScale. At 60 frames per second, a 0.8-second wait lasts about 48 frames,
            // and func runs on the frame after t reaches 1.
            float t = 0f;
 
            while (t < 1f)
            {
                t += Time.unscaledDeltaTime / duration;
                yield return 0;
            }

            func();
        }

        private void PerformOnAdFailedToShow()
        {
            SelbeDor.MediationTest.IronSource_Rewarded.ShowFailed.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet == true ? 1 : 0);

            Debug.Log("RewardSonic: AdFailedToShow " + errorDesc);
        }
        
        private void PerformOnAdLoaded()
        {
            SelbeDor.MediationTest.IronSource_Rewarded.Loaded.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet == true ? 1 : 0);
            
            Debug.Log("RewardSonic: OnAdLoaded");
        }

        private void PerformOnAdFailedToLoad()
        {
            // Same streak rules as the interstitial loader: the count is capped at 20, reset to 1
            // whenever connectivity differs from the previous failure, and the first failure is
            // measured against an assumed offline state.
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
                SelbeDor.MediationTest.IronSource_Rewarded.FetchFailed.LogEvent(fetchFailedCounter);
            }
            else
            {

                if (lastNoInternet == false)
                {
                    fetchFailedCounter = 1;
                }

                lastNoInternet = true;
                SelbeDor.MediationTest.IronSource_Rewarded.FetchFailedNoInternet.LogEvent(fetchFailedCounter);
            }
            
            Debug.Log("RewardSonic: OnAdFailedToLoad");
        }

        private void PerformOnAdOpening()
        {
            // Clears any reward left from before, so only a rewarded event after opening counts.
            isRewarded = false;
            
            Debug.Log("RewardSonic: OnAdOpening");
        }

        private void PerformOnAdStarted()
        {
            Debug.Log("RewardSonic: OnAdStarted");
        }


        private void PerformOnAdClosed()
        {
            // Cleared first so the resume fallback won't run the close path again for this show.
            this.adClosedNotInvoked = false;
            
            // A reward already in hand is reported at once. Otherwise the result waits 0.8
            // unscaled seconds, since the rewarded event may follow the close, and NotifyResult
            // then reports whatever isRewarded holds.
            if (isRewarded && notified == false)
            {
                SelbeDor.MediationTest.IronSource_Rewarded.Closed.LogEvent(this.isRewarded == true ? 1 : 0);
                
                Debug.Log("RewardSonic: OnAdClosed1");
                
                onFinishCallback(true);

                notified = true;
            }

            else
            {
                StartCoroutine(RealTimeInvoke(()=> NotifyResult(), 0.8f));
            }
        }

        private void PerformOnAdRewarded()
        {
            isRewarded = true;
            
            Debug.Log("RewardSonic: OnAdRewarded");
        }

        private void PerformOnAdLeavingApplication()
        {
            Debug.Log("RewardSonic: OnAdLeavingApplication");
        }
    }
}
