// Stand-in for the Facebook SDK (not available here): the answer to an access token refresh.
namespace Facebook.Unity
{
    public interface IAccessTokenRefreshResult : IResult
    {
    }
}
