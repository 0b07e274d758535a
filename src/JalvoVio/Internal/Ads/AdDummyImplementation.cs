/*
 * Simulates an ad backend for testing. Interstitials and banners always report loaded, a
 * fullscreen show closes at once, and rewarded videos succeed at random. Each rewarded show may
 * mark the ad not ready, and a coroutine started in Awake polls once per second and restores
 * readiness once more than a minute has passed since the flag was last set.
 */
using System;
using System.Collections;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class AdDummyImplementation: MonoBehaviour, IAdEvents, IRewardAd
    {
        private bool rewardAdReady = true;
        private DateTime lastTimeRewardAdReadySet = DateTime.Now;

        private void Awake()
        {
            SetRewardAdReady(true);
            StartCoroutine(SimulateRewardedAdLoading());
        }

        private IEnumerator SimulateRewardedAdLoading()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                
                if (!rewardAdReady)
                {
                    // Elapsed time is measured from the wall-clock stamp taken by
                    // SetRewardAdReady; with one-second polling, a flag cleared at second 0 turns
                    // ready on the first poll after second 60, about 61 seconds later.
                    if ((DateTime.Now - lastTimeRewardAdReadySet).TotalMinutes > 1)
                    {
                        SetRewardAdReady(true);
                    }
                }
            }
        }
        
        private void SetRewardAdReady(bool value)
        {
            rewardAdReady = value;
            lastTimeRewardAdReadySet = DateTime.Now;
        }
        
        bool IRewardAd.IsReady => rewardAdReady;

        void IRewardAd.InitializeAndRequest(string id)
        {
        }

        void IRewardAd.ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            // The callback runs before readiness is updated, so IsReady read inside it still
            // returns the previous value. The result is true about half the time, and readiness
            // stays true about three times in four.
            onFinishCallback(UnityEngine.Random.Range(0f, 1f) < 0.5);
            SetRewardAdReady(UnityEngine.Random.Range(0f, 1f) < 0.75);
        }
        void IAdEvents.InitSdk(string intersistialId, string bannerId)
        {
        }

        bool IAdEvents.IsFullScreenAdLoaded()
        {
            return true;
        }

        bool IAdEvents.IsBannerLoaded()
        {
            return true;
        }

        void IAdEvents.ShowFullscreenAd()
        {
            SendMessage("AdsClosedCallback");
        }

        void IAdEvents.ShowBannerAd()
        {
          
        }

        void IAdEvents.HideBannerAd()
        {
           
        }

        void IAdEvents.RequestInterstitial()
        {
        }

        void IAdEvents.RequestBanner()
        {
        }

        void IAdEvents.ApplicationQuitRequest()
        {
            Application.Quit();
        }
    }
}
