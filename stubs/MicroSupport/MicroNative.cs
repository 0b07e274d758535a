// Stand-in for the game's Android plugin class com.telrenex.microsupport.MicroNative (not available
// here), reached through UnityEngine.AndroidJavaObject: it keeps the analytics packs the game hands it
// (in microanalytics-packs.json in Application.persistentDataPath, as the plugin's cache outlives the
// app) and posts every kept pack to the analytics URL when asked to send, dropping the packs the
// server accepted (2xx) and keeping the others for the next send. Posts run off the game thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace MicroSupport
{
    [EngineStandIn.JavaClass(JavaClassName)]
    public class MicroNative
    {
        public const string JavaClassName = "com.telrenex.microsupport.MicroNative";

        private const string CacheFileName = "microanalytics-packs.json";
        private static readonly TimeSpan PostTimeout = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan BackgroundWait = TimeSpan.FromSeconds(10);
        private static readonly HttpClient client = new HttpClient { Timeout = PostTimeout };

        private static readonly object gate = new object();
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
            string cache = CachePath();
            lock (gate)
            {
                List<string> packs = ReadPacks(cache);
                packs.Add(json);
                WritePacks(cache, packs);
            }

            if (sendToServer)
            {
                StartSending();
            }
        }

        private static string CachePath()
        {
            return Path.Combine(Application.persistentDataPath, CacheFileName);
        }

        private static Task StartSending()
        {
            string cache = CachePath();
            lock (gate)
            {
                string url = uploadUrl;
                sending = sending.ContinueWith(_ => SendKeptPacks(cache, url), TaskScheduler.Default);
                return sending;
            }
        }

        private static void SendKeptPacks(string cache, string url)
        {
            List<string> packs;
            lock (gate)
            {
                packs = ReadPacks(cache);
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
                sent++;
            }

            int kept;
            lock (gate)
            {
                List<string> current = ReadPacks(cache);
                current.RemoveRange(0, Math.Min(sent, current.Count));
                WritePacks(cache, current);
                kept = current.Count;
            }

            if (sent > 0)
            {
                Console.Out.WriteLine("[microanalytics] sent " + sent + " pack(s) to " + url);
            }
            if (sent < packs.Count)
            {
                Console.Out.WriteLine("[microanalytics] upload to " + url + " failed, kept " + kept + " pack(s)");
            }
        }

        private static List<string> ReadPacks(string cache)
        {
            return File.Exists(cache)
                ? JsonSerializer.Deserialize<List<string>>(File.ReadAllText(cache))
                : new List<string>();
        }

        private static void WritePacks(string cache, List<string> packs)
        {
            File.WriteAllText(cache, JsonSerializer.Serialize(packs));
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
