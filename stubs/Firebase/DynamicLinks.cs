// Stand-in for the Firebase Dynamic Links SDK (not available here): the host calls Receive(url) when a
// link arrives; subscribers of DynamicLinkReceived get it. A link that arrives before anyone listens
// is kept and handed to the first subscriber.
using System;

namespace Firebase.DynamicLinks
{
    public sealed class DynamicLinks
    {
        private static readonly DynamicLinks Sender = new DynamicLinks();
        private static EventHandler<ReceivedDynamicLinkEventArgs> received;
        private static ReceivedDynamicLinkEventArgs pending;

        private DynamicLinks()
        {
        }

        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived
        {
            add
            {
                received += value;
                if (pending != null && value != null)
                {
                    ReceivedDynamicLinkEventArgs args = pending;
                    pending = null;
                    value(Sender, args);
                }
            }
            remove
            {
                received -= value;
            }
        }

        // Host hook: a dynamic link with this URL arrives.
        public static void Receive(string url)
        {
            Console.Out.WriteLine("[link] received " + url);
            ReceivedDynamicLinkEventArgs args = new ReceivedDynamicLinkEventArgs(new ReceivedDynamicLink(new Uri(url, UriKind.RelativeOrAbsolute)));
            EventHandler<ReceivedDynamicLinkEventArgs> handlers = received;
            if (handlers == null)
            {
                pending = args;
                return;
            }
            handlers(Sender, args);
        }

        public override string ToString()
        {
            return "Firebase.DynamicLinks";
        }
    }
}
