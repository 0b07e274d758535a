// Stand-in for the IronSource ads SDK (not available here): the placement a rewarded video was shown
// in, with its reward.
public class IronSourcePlacement
{
    private readonly string placementName;
    private readonly string rewardName;
    private readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public override string ToString()
    {
        return "placement " + placementName + ", " + rewardAmount + " " + rewardName;
    }
}
