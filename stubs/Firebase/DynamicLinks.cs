// Stand-in for Firebase Dynamic Links: the host delivers a link URL with DynamicLinks.Deliver.
using System;

namespace Firebase.DynamicLinks
{
    public class ReceivedDynamicLink
    {
        public Uri Url { get; internal set; }
    }

    public class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLink ReceivedDynamicLink { get; internal set; }
    }

    public static class DynamicLinks
    {
        private static EventHandler<ReceivedDynamicLinkEventArgs> received;
        private static Uri pending;

        // A link that arrives before anyone listens is kept and given to the first listener.
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived
        {
            add
            {
                received += value;
                if (pending != null)
                {
                    Uri url = pending;
                    pending = null;
                    Raise(url);
                }
            }
            remove { received -= value; }
        }

        public static void Deliver(string url)
        {
            var uri = new Uri(url);
            if (received == null)
            {
                pending = uri;
            }
            else
            {
                Raise(uri);
            }
        }

        private static void Raise(Uri url)
        {
            received?.Invoke(null, new ReceivedDynamicLinkEventArgs { ReceivedDynamicLink = new ReceivedDynamicLink { Url = url } });
        }

        internal static void Reset()
        {
            received = null;
            pending = null;
        }
    }
}
