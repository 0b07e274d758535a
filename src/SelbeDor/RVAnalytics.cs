/*
 * Defines one success event and two failure events, and logs each to two analytics pipelines at
 * once.
 */
using static SelbeDor.CA;

namespace SelbeDor
{ 
    public class RVAnalytics : AnalyticsCategory<RVAnalytics>
    {
        public class Success : AnalyticsAction<Success>
        {
            public class Fetched : AnalyticsLabel<Fetched>
            {
                public static void LogEvent()
                {
                    // The label is passed only to MicroAnalytics; the first call receives category
                    // and action alone.
                    LogEvent(CategoryName, ActionName);
                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        public class Failed : AnalyticsAction<Failed>
        {
            public class FailedOnFetch : AnalyticsLabel<FailedOnFetch>
            {
                public static void LogEvent()
                {
                    // FailedOnFetch and FailedOnActivate share the Failed action and differ only
                    // in LabelName.
                    LogEvent(CategoryName, ActionName);
                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class FailedOnActivate : AnalyticsLabel<FailedOnActivate>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
    }
}
