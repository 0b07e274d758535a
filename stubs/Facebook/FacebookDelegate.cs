// Stand-in for the Facebook SDK (not available here): the callbacks requests answer through.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void InitDelegate();
}
