/*
 * Single entry point the game uses for interstitials, rewarded videos and banners. On awake it
 * picks a backend from the build settings and the platform, adds it as components on its own
 * GameObject and caches it through the IAdEvents and IRewardAd interfaces. Backends signal the end
 * of an interstitial by calling SendMessage with AdsClosedCallback. Show calls wrap the caller's
 * callback with the shared started and ended events and a last-ad timestamp, and the optional
 * input blocker hangs off those events.
 */
using System;
using JalvoVio.Internal.Ads;
using UnityEngine;
using UnityEngine.Serialization;
using RV;

namespace JalvoVio
{
    public class AdAdapter : Singleton<AdAdapter>
    {
        [SerializeField] private bool inputBlockerEnabled = true;
        
        [SerializeField] private string ironSource_Android;
        [SerializeField] private string ironSource_Ios;
        [SerializeField] private GameObject inputBlockerPrefab;
        
        public Action<bool> OnBannerVisible = delegate { };
        public Action OnAnyAdStarted = delegate { };
        public Action OnAnyAdEnded = delegate { };

        public Action OnIntersistialStarted = delegate { };
        public Action OnIntersistialEnded = delegate { };

        public Action OnRewardedVideoStarted = delegate { };
        public Action<bool> OnRewardedVideoEnded = delegate { }; 

        /// <summary>
        /// Both switches are constant false: the interstitial timing gate reduces to the showAlways
        /// setting, and ShowBanner and RequestBanner do nothing.
        /// </summary>
        private bool AllowInterstitials => false;
        private bool AllowBanners => false;

        /// <summary>
        /// Whether the game currently wants the banner visible; BannerLoaded reads it to choose
        /// between hiding and reporting the banner shown.
        /// </summary>
        private bool m_isBannerShallShown = false;
        private IAdEvents m_adsInterface;

        private IRewardAd m_rewardAds;

        /// <summary>
        /// The caller's callback plus the adapter's hooks for the interstitial in progress;
        /// AdsClosedCallback runs it once and clears it.
        /// </summary>
        private Action onInterstitalEndedCustomCallback;

        protected override void Awakened()
        {
            string id = null;
            // The editor and the Dummy setting take precedence over the platform checks; unknown
            // platforms fall back to the dummy after logging an error.
            if (DBs.BuildSettingsDB.AdAdapterSettings.adsType == AdAdapterSettings.AdsType.Dummy || PlatformRecognition.IsEditor)
            {
                gameObject.AddComponent<AdDummyImplementation>();
            }
            else if (PlatformRecognition.IsAppleTV)
            {
                gameObject.AddComponent<AdAppleTVImplementation>();
            }
            else if (PlatformRecognition.IsAndroidDevice)
            {
                id = ironSource_Android;
                // Both IronSource components go on this GameObject so their SendMessage calls
                // reach AdsClosedCallback here. Adding them to an active object runs their
                // OnEnable, which subscribes them to SDK events at once.
                gameObject.AddComponent<IronSourceObject>();
                gameObject.AddComponent<IronSourceRewardAd>();
            }
            else if(PlatformRecognition.IsIOSMobile)
            {
                id = ironSource_Ios;
                gameObject.AddComponent<IronSourceObject>();
                gameObject.AddComponent<IronSourceRewardAd>();
            }
            else
            {
                Debug.LogError("Bad Platform in AdAdapter");
                gameObject.AddComponent<AdDummyImplementation>();
            }

            m_adsInterface = GetComponent(typeof(IAdEvents)) as IAdEvents;
            // id stays null for the dummy and Apple TV backends, whose InitSdk ignores it; no
            // banner id is passed.
            m_adsInterface.InitSdk(id, null);

            m_rewardAds = GetComponent(typeof(IRewardAd)) as IRewardAd;

            if (inputBlockerEnabled)
            {
                if (inputBlockerPrefab != null) AttachInputBlockerToCallbacks();
                else Debug.LogError("NoPrefabForInputBlocker");
            }
        }

        private void Start()
        {
            RequestInterstitial();
            RequestBanner();
        }

        private bool IsTimeToShowInterstitial()
        {
            // Each check compares elapsed seconds with a threshold from RV.RV. For example, with a
            // 300-second threshold after install, an app installed 200 seconds ago blocks
            // interstitials.
            var installationTime = DateTime.UtcNow - DeviceData.InstallTime;
            var appLaunchTime = DateTime.UtcNow - DeviceData.AppStartedTime;
            
            var lastTimeInterstitialShowed = DateTime.UtcNow - DeviceData.LastTimeAdShowed;
            
            var premiumOverInstallation = installationTime.TotalSeconds > RV.RV.AdsFreeTimeAfterAppInstalled;
            var premiumOverLaunch = appLaunchTime.TotalSeconds > RV.RV.AdsFreeTimeAfterAppStarted;
            
            var premiumAfterInterstitial = lastTimeInterstitialShowed.TotalSeconds > RV.RV.AdsFreeTimeAfterLastInterstitialShowed;
            
            return (AllowInterstitials && premiumOverInstallation && premiumOverLaunch && premiumAfterInterstitial) || DBs.BuildSettingsDB.AdAdapterSettings.showAlways;
        }

        public bool IsInterstitialReady()
        {
                // Demo builds never report an interstitial ready; the null check comes before the
                // loaded query so a missing backend is not dereferenced.
                var isAnInterstitialReadyFlag = DBs.BuildSettingsDB.AdAdapterSettings.adsType != AdAdapterSettings.AdsType.Demo;
                var isTimeToShowInterstitialFlag = IsTimeToShowInterstitial();
                var isAdsInterfaceExists = m_adsInterface != null;
                var isInterstitialLoaded = isAdsInterfaceExists && m_adsInterface.IsFullScreenAdLoaded();
                
                return isAnInterstitialReadyFlag && isTimeToShowInterstitialFlag && isAdsInterfaceExists && isInterstitialLoaded;
        }

        public bool ShowInterstitial(Action onEndedCustomCallback)
        {
            if (IsInterstitialReady())
            {
                if (onEndedCustomCallback == null)
                {
                    onEndedCustomCallback = delegate { };
                    Debug.LogError("Empty callback in interstitial");
                }

                // Delegates combine in order, so on close the caller's callback runs first, then
                // the ended events, then the timestamp update.
                InvokeOnInterstitialStarted();
                onEndedCustomCallback += InvokeOnInterstitialEnded;
                onEndedCustomCallback += () => DeviceData.LastTimeAdShowed = DateTime.UtcNow;

                // Stored before ShowFullscreenAd because the dummy and Apple TV backends send
                // AdsClosedCallback synchronously inside that call.
                onInterstitalEndedCustomCallback = onEndedCustomCallback;
                
                m_adsInterface.ShowFullscreenAd();
                return true;
            }

            // When the ad is not ready, the caller's callback still runs, but no started or ended
            // events fire, so the input blocker is left untouched.
            onEndedCustomCallback?.Invoke();
            
            print("Interstitial is not ready yet.");
            return false;
        }
        
        
        /// <summary>
        /// Reached through SendMessage from a backend component. Clearing the stored callback keeps
        /// a second close from running it twice, and a new interstitial load is requested either
        /// way.
        /// </summary>
        private void AdsClosedCallback()
        {
            if (onInterstitalEndedCustomCallback != null)
            {
                onInterstitalEndedCustomCallback();
                onInterstitalEndedCustomCallback = null;
            }
            
            RequestInterstitial();
        }

        public bool IsRewardedVideoReady()
        {
            return m_rewardAds != null && m_rewardAds.IsReady;
        }

        /// <summary>
        /// No readiness check happens here; the backend decides. An IronSource backend that isn't
        /// ready calls back false at once, which still fires the ended events after the started
        /// ones.
        /// </summary>
        public void ShowRewardedVideo(Action<bool> onEndedCustomCallback)
        {
            if (onEndedCustomCallback == null)
            {
                onEndedCustomCallback = delegate(bool wasFullyWatched) {  };
                Debug.LogError("Empty callback in RewardedVideo");
            }

            InvokeOnRewardedVideoStarted();

            onEndedCustomCallback += InvokeOnRewardedVideoEnded;
            // Runs for every result, so a failed or skipped video also resets the interstitial
            // cooldown.
            onEndedCustomCallback += (bool wasFullyWatched) => DeviceData.LastTimeAdShowed = DateTime.UtcNow;
            
            m_rewardAds.ShowRewardAd(null, onEndedCustomCallback);
        }

        public void ShowBanner()
        {
            if (AllowBanners)
            {
                m_isBannerShallShown = true;
                if (m_adsInterface.IsBannerLoaded())
                {
                    if (m_adsInterface.IsBannerLoaded() && OnBannerVisible != null)
                    {
                        OnBannerVisible(true);
                    }
                    m_adsInterface.ShowBannerAd();
                }
                else
                {
                    print("Banner is not ready yet.");
                }
            }
        }

        public void HideBanner()
        {
            // Without a backend nothing happens; otherwise OnBannerVisible(false) fires even when
            // no banner was loaded.
            if (m_adsInterface != null)
            {
                m_isBannerShallShown = false;
                if (m_adsInterface.IsBannerLoaded())
                {
                    m_adsInterface.HideBannerAd();
                }
                OnBannerVisible(false);
            }
        }

        public void BannerLoaded()
        {
            // When the banner is unwanted, HideBanner already raises OnBannerVisible(false), so
            // listeners then get false twice.
            if (!m_isBannerShallShown)
            {
                HideBanner();
            }
            Debug.Log("xaz BannerLoaded(): " + m_isBannerShallShown);
            OnBannerVisible(m_isBannerShallShown);
        }

        public void RequestInterstitial()
        {
            // Loads only when nothing is loaded yet, so an interstitial already waiting is not
            // requested again.
            if (m_adsInterface.IsFullScreenAdLoaded() == false)
                m_adsInterface.RequestInterstitial();
        }

        public void RequestBanner()
        {
            if (AllowBanners && m_adsInterface.IsBannerLoaded() == false)
                m_adsInterface.RequestBanner();
        }

        private void InvokeOnInterstitialStarted()
        {
            OnAnyAdStarted();
            OnIntersistialStarted();
        }

        private void InvokeOnRewardedVideoStarted()
        {
            OnAnyAdStarted();
            OnRewardedVideoStarted();
        }

        private void InvokeOnInterstitialEnded()
        {
            OnAnyAdEnded();
            OnIntersistialEnded();
        }

        private void InvokeOnRewardedVideoEnded(bool wasFullyWatched)
        {
            OnAnyAdEnded();
            OnRewardedVideoEnded(wasFullyWatched);

            if (wasFullyWatched == true)
            {
                SelbeDor.Transaction.RewardedVideo.LogEvent();
            }
        }

        private void AttachInputBlockerToCallbacks()
        {
            OnAnyAdStarted += ActivateInputBlocker;
            OnAnyAdEnded += DisableInputBlocker;
        }

        private GameObject inputBlocker;
        private void ActivateInputBlocker()
        {
            // The instance survives scene loads and is kept in inputBlocker for
            // DisableInputBlocker to destroy.
            inputBlocker = Instantiate(inputBlockerPrefab);
            DontDestroyOnLoad(inputBlocker);
        }
        private void DisableInputBlocker()
        {
            if (inputBlocker != null)
            {
                Destroy(inputBlocker);
                inputBlocker = null;
            }
            else
            {
                Debug.LogError("NoInputBlockerToDestroy");
            }
        }
    }
}
