/// <summary>
/// Singleton that creates its Ranking in Awakened and exposes it read-only.
/// </summary>
public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
{
    public Ranking p_rankingInstance { get; private set; }

    protected override void Awakened()
    {
        p_rankingInstance = new Ranking();
    }
}
