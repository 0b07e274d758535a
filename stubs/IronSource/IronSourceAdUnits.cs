// Stand-in for the IronSource ads SDK (not available here): names of the ad units init can start.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";
    public const string INTERSTITIAL = "interstitial";
}
