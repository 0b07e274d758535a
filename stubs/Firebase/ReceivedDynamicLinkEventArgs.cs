// Stand-in for the Firebase Dynamic Links SDK (not available here): the arguments of a received link.
using System;

namespace Firebase.DynamicLinks
{
    public class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLinkEventArgs(ReceivedDynamicLink receivedDynamicLink)
        {
            ReceivedDynamicLink = receivedDynamicLink;
        }

        public ReceivedDynamicLink ReceivedDynamicLink { get; }
    }
}
