// Stand-in for the Facebook SDK (not available here): the answer to a Facebook request.
namespace Facebook.Unity
{
    public interface IResult
    {
        // Why the request failed; null when it succeeded.
        string Error { get; }

        // The answer as text.
        string RawResult { get; }
    }
}
