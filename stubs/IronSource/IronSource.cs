// Stand-in for the IronSource ads SDK (not available here): rewarded videos are available after init
// and interstitials are ready after a load; showing one raises its events the way the SDK delivers
// them (through IronSourceEvents on the next frame). The host can make the next rewarded video close
// before its reward with CloseNextVideoEarly.
using System;
using System.Linq;

public class IronSource
{
    private static readonly IronSource agent = new IronSource();

    private static readonly IronSourcePlacement defaultPlacement = new IronSourcePlacement("DefaultRewardedVideo", "Reward", 1);

    private bool rewardedVideoAvailable;
    private bool interstitialRequested;
    private bool interstitialReady;

    private IronSource()
    {
    }

    public static IronSource Agent
    {
        get { return agent; }
    }

    // Host/test hook: the next rewarded video opens and closes without its reward.
    public static bool CloseNextVideoEarly { get; set; }

    public void init(string appKey, params string[] adUnits)
    {
        adUnits = adUnits ?? new string[0];
        Console.Out.WriteLine("[ads] init " + appKey + " (" + string.Join(", ", adUnits) + ")");
        if (adUnits.Contains(IronSourceAdUnits.REWARDED_VIDEO))
        {
            rewardedVideoAvailable = true;
            IronSourceEvents.Deliver(() => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true));
        }
        interstitialRequested = false;
        interstitialReady = false;
    }

    public void validateIntegration()
    {
        Console.Out.WriteLine("[ads] validate integration: stand-in, no ad networks");
    }

    public void onApplicationPause(bool isPaused)
    {
        Console.Out.WriteLine("[ads] application " + (isPaused ? "paused" : "resumed"));
    }

    public bool isRewardedVideoAvailable()
    {
        return rewardedVideoAvailable;
    }

    public void showRewardedVideo()
    {
        if (!rewardedVideoAvailable)
        {
            Console.Out.WriteLine("[ads] rewarded video not available");
            IronSourceEvents.Deliver(() => IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError(509, "No ads to show")));
            return;
        }

        bool closeEarly = CloseNextVideoEarly;
        CloseNextVideoEarly = false;
        // Opened, Rewarded and Closed are all raised in the same later Update, Rewarded always
        // before Closed; the SDK can deliver the reward after the close.
        IronSourceEvents.Deliver(IronSourceEvents.RaiseRewardedVideoAdOpened);
        if (closeEarly)
        {
            Console.Out.WriteLine("[ads] rewarded video closed before its reward");
        }
        else
        {
            Console.Out.WriteLine("[ads] rewarded video shown, rewarded (" + defaultPlacement + ")");
            IronSourceEvents.Deliver(() => IronSourceEvents.RaiseRewardedVideoAdRewarded(defaultPlacement));
        }
        IronSourceEvents.Deliver(IronSourceEvents.RaiseRewardedVideoAdClosed);
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    /// <summary>
    /// A load here always succeeds on a later frame; the SDK can fail one and report it through
    /// onInterstitialAdLoadFailedEvent, which this stub never raises.
    /// </summary>
    public void loadInterstitial()
    {
        if (interstitialRequested || interstitialReady)
        {
            return;
        }

        interstitialRequested = true;
        IronSourceEvents.Deliver(() =>
        {
            interstitialRequested = false;
            interstitialReady = true;
            Console.Out.WriteLine("[ads] interstitial loaded");
            IronSourceEvents.RaiseInterstitialAdReady();
        });
    }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            Console.Out.WriteLine("[ads] interstitial not ready");
            IronSourceEvents.Deliver(() => IronSourceEvents.RaiseInterstitialAdShowFailed(new IronSourceError(509, "No ads to show")));
            return;
        }

        interstitialReady = false;
        Console.Out.WriteLine("[ads] interstitial shown");
        IronSourceEvents.Deliver(IronSourceEvents.RaiseInterstitialAdOpened);
        IronSourceEvents.Deliver(IronSourceEvents.RaiseInterstitialAdShowSucceeded);
        IronSourceEvents.Deliver(IronSourceEvents.RaiseInterstitialAdClosed);
    }
}
