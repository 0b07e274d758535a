/*
 * Stands in for an ad backend where nothing is ever loaded. Every readiness check returns false,
 * yet the show calls finish at once: the reward call reports true, and the fullscreen call sends
 * AdsClosedCallback to sibling components so the adapter's end-of-ad path still runs.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class AdAppleTVImplementation : MonoBehaviour, IAdEvents, IRewardAd
    {
        bool IRewardAd.IsReady => false;

        void IRewardAd.InitializeAndRequest(string id)
        {
        }

        void IRewardAd.ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            onFinishCallback(true);
        }

        void IAdEvents.InitSdk(string intersistialId, string bannerId)
        {
        }

        bool IAdEvents.IsFullScreenAdLoaded()
        {
            return false;
        }

        bool IAdEvents.IsBannerLoaded()
        {
            return false;
        }

        void IAdEvents.ShowFullscreenAd()
        {
            // SendMessage runs synchronously, so the closed handler on this GameObject fires
            // before this method returns.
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
