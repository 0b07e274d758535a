/*
 * Logs money-related events: rewarded-video transactions, in-app purchases with their price, and
 * eCPM income for interstitial and rewarded-video ads. The purchase and eCPM events send the same
 * dictionary both to the analytics call in scope and to MicroAnalytics. The eCPM events also pass
 * the income to a single-argument LogTransaction.
 */
using static SelbeDor.CA;
using System.Collections.Generic;

namespace SelbeDor
{
    public class Transaction : AnalyticsCategory<Transaction>
    {
        public class RewardedVideo : AnalyticsAction<RewardedVideo>
        {
            public static void LogEvent()
            {
                // Only MicroAnalytics receives this event, and the null label leaves the label key
                // out.
                SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(
                    CategoryName,
                    ActionName,
                    null);
            }
        }

        public class InApp : AnalyticsAction<InApp>
        {
            public class Purchased : AnalyticsLabel<Purchased>
            {
                public static void LogEvent(InAppProduct product)
                {
                    var dictionary = new Dictionary<string, object>()
                    {
                        { "product", product },
                        { "price", DBs.InAppDB.GetInAppInfo(product).Price }
                    };

                    LogEvent(CategoryName,
                        ActionName, 
                        LabelName, 
                        dictionary);

                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName,
                        ActionName,
                        LabelName,
                        dictionary);
                }
            }
        }

        public class Ecpm : AnalyticsAction<Ecpm>
        {
            public class Interstitial : AnalyticsLabel<Interstitial>
            {
                public static void LogTransaction(float estimatedIncome, string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode)
                {
                    // s3 and heroku carry the two HTTP response codes as given. MicroAnalytics
                    // writes the float income with a period as decimal separator; for example 1.5
                    // becomes "1.5".
                    var dictionary = new Dictionary<string, object>()
                    {
                        { "ecpm", estimatedIncome },
                        { "countryCode", countryCode },
                        { "s3", s3HttpResponseCode },
                        { "heroku", herokuHttpResponseCode }
                    };

                    LogEvent(CategoryName,
                        ActionName, 
                        LabelName, 
                        dictionary);
                    // This one-argument call cannot bind to the enclosing four-argument method, so
                    // it reaches a different LogTransaction and does not recurse.
                    LogTransaction(estimatedIncome);

                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName,
                        ActionName,
                        LabelName,
                        dictionary);
                }
            }

            /// <summary>
            /// Identical to Interstitial apart from the label class, so both ad types produce the
            /// same keys under the Ecpm action.
            /// </summary>
            public class RewardedVideo : AnalyticsLabel<RewardedVideo>
            {
                public static void LogTransaction(float estimatedIncome, string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode)
                {
                    var dictionary = new Dictionary<string, object>()
                    {
                        { "ecpm", estimatedIncome },
                        { "countryCode", countryCode },
                        { "s3", s3HttpResponseCode },
                        { "heroku", herokuHttpResponseCode }
                    };


                    LogEvent(CategoryName,
                        ActionName,
                        LabelName,
                        dictionary);
                    LogTransaction(estimatedIncome);

                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName,
                        ActionName,
                        LabelName,
                        dictionary);
                }
            }
        }
    }
}
