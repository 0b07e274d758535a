// Stand-in for the Firebase Dynamic Links SDK (not available here): a received link and its URL.
using System;

namespace Firebase.DynamicLinks
{
    public class ReceivedDynamicLink
    {
        public ReceivedDynamicLink(Uri url)
        {
            Url = url;
        }

        public Uri Url { get; }
    }
}
