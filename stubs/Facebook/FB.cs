// Stand-in for the Facebook SDK (not available here): initialization, app activation and app events,
// each printed. There is no Facebook server, so an access token refresh answers that no token could
// be refreshed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // The Facebook app id; none is configured here unless the host sets one.
        public static string AppId { get; set; } = string.Empty;

        /// <summary>
        /// IsInitialized turns true and onInitComplete runs before Init returns; the SDK finishes
        /// initializing asynchronously and calls onInitComplete only then.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            Console.Out.WriteLine("[facebook] init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Console.Out.WriteLine("[facebook] activate app");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            StringBuilder line = new StringBuilder("[analytics] facebook ").Append(logEvent);
            if (valueToSum.HasValue)
            {
                line.Append(" valueToSum=").Append(valueToSum.Value.ToString(CultureInfo.InvariantCulture));
            }
            AppendParameters(line, parameters);
            Console.Out.WriteLine(line.ToString());
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            StringBuilder line = new StringBuilder("[analytics] facebook purchase ")
                .Append(logPurchase.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(currency))
            {
                line.Append(' ').Append(currency);
            }
            AppendParameters(line, parameters);
            Console.Out.WriteLine(line.ToString());
        }

        private static void AppendParameters(StringBuilder line, Dictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                line.Append(' ').Append(parameter.Key).Append('=').Append(Convert.ToString(parameter.Value, CultureInfo.InvariantCulture));
            }
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                Console.Out.WriteLine("[facebook] refresh access token");
                if (callback != null)
                {
                    callback(new AccessTokenRefreshResult("no access token (stand-in)", "{\"error\":\"no access token (stand-in)\"}"));
                }
            }
        }
    }
}
