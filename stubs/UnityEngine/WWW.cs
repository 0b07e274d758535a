// Stand-in for UnityEngine's WWW and WWWForm (the engine is not here): a real HTTP request made with
// System.Net.Http on a background task: GET, or POST of the form's fields (url-encoded). While it
// runs, isDone is false; then text, bytes, bytesDownloaded and responseHeaders (the response headers
// with upper-case names, plus "STATUS" such as "HTTP/1.1 200 OK") are set, and error is set on a
// network failure or a status that is not 2xx (e.g. "404 Not Found"). A coroutine may yield it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WWWForm is filled with AddField and can carry binary data. Here the form is only an
    /// internal list of name/value pairs, and it is always sent url-encoded.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly object gate = new object();
        private volatile bool done;
        private string errorValue;
        private byte[] bytesValue;
        private Dictionary<string, string> headers;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            HttpRequestMessage request = form == null
                ? new HttpRequestMessage(HttpMethod.Get, url)
                : new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
            Task.Run(() => Send(request));
        }

        public bool isDone
        {
            get
            { return done; }
        }

        public string error
        {
            get
            {
                lock (gate)
                {
                    return errorValue;
                }
            }
        }

        public byte[] bytes
        {
            get
            {
                lock (gate)
                {
                    return bytesValue ?? new byte[0];
                }
            }
        }

        public string text
        {
            get
            { return Encoding.UTF8.GetString(bytes); }
        }

        public int bytesDownloaded
        {
            get
            { return bytes.Length; }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                lock (gate)
                {
                    return headers ?? new Dictionary<string, string>();
                }
            }
        }

        public override bool keepWaiting
        {
            get
            { return !done; }
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        private async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    Dictionary<string, string> received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var header in response.Headers)
                    {
                        received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    foreach (var header in response.Content.Headers)
                    {
                        received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    lock (gate)
                    {
                        bytesValue = body;
                        headers = received;
                        if (!response.IsSuccessStatusCode)
                        {
                            errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                lock (gate)
                {
                    // A network failure leaves the .NET exception's message in error, so the
                    // wording is not the engine's own.
                    errorValue = e is OperationCanceledException ? "Request aborted" : e.Message;
                }
            }
            finally
            {
                request.Dispose();
                done = true;
            }
        }
    }
}
