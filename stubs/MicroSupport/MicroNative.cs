// Stand-in for the game's Android plugin class com.telrenex.microsupport.MicroNative (not available
// here), reached through UnityEngine.AndroidJavaObject: it keeps the analytics packs the game hands it
// and posts every kept pack to the analytics URL when asked to send, dropping the packs the server
// accepted (2xx) and keeping the others for the next send. Posts run off the game thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MicroSupport
{
    [EngineStandIn.JavaClass(JavaClassName)]
    public class MicroNative
    {
        public const string JavaClassName = "com.telrenex.microsupport.MicroNative";

        private static readonly TimeSpan PostTimeout = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan BackgroundWait = TimeSpan.FromSeconds(10);
        private static readonly HttpClient client = new HttpClient { Timeout = PostTimeout };

        // The Java side keeps its packs across objects, as its cache outlives them.
        private static readonly object gate = new object();
        private static readonly List<string> keptPacks = new List<string>();
        private static string uploadUrl;
        private static Task sending = Task.CompletedTask;

        public void ClearAlarmAndInit(string url)
        {
            lock (gate)
            {
                uploadUrl = url;
            }
        }

        // The app goes to the background: send what is kept, waiting a little for it to finish.
        public void OnApplicationGoBackgroundFocus()
        {
            Task send = StartSending();
            try
            {
                send.Wait(BackgroundWait);
            }
            catch (AggregateException)
            {
            }
        }

        public void CachePackForUpload(string json, bool sendToServer)
        {
            lock (gate)
            {
                keptPacks.Add(json);
            }

            if (sendToServer)
            {
                StartSending();
            }
        }

        private static Task StartSending()
        {
            lock (gate)
            {
                sending = sending.ContinueWith(_ => SendKeptPacks(), TaskScheduler.Default);
                return sending;
            }
        }

        private static void SendKeptPacks()
        {
            string url;
            List<string> packs;
            lock (gate)
            {
                url = uploadUrl;
                packs = new List<string>(keptPacks);
            }

            if (packs.Count == 0)
            {
                return;
            }

            int sent = 0;
            foreach (string pack in packs)
            {
                if (!Post(url, pack))
                {
                    // the server is not taking packs now: keep this one and the rest for the next send
                    break;
                }

                lock (gate)
                {
                    keptPacks.Remove(pack);
                }
                sent++;
            }

            if (sent > 0)
            {
                Console.Out.WriteLine("[microanalytics] sent " + sent + " pack(s) to " + url);
            }
            if (sent < packs.Count)
            {
                int kept;
                lock (gate)
                {
                    kept = keptPacks.Count;
                }
                Console.Out.WriteLine("[microanalytics] upload failed, kept " + kept + " pack(s)");
            }
        }

        private static bool Post(string url, string pack)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            try
            {
                using (StringContent content = new StringContent(pack, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
