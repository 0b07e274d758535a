// Stand-in for the Facebook SDK (not available here): the answer to an access token refresh.
namespace Facebook.Unity
{
    public class AccessTokenRefreshResult : IAccessTokenRefreshResult
    {
        public AccessTokenRefreshResult(string error, string rawResult)
        {
            Error = error;
            RawResult = rawResult;
        }

        public string Error { get; }

        public string RawResult { get; }
    }
}
