/*
 * Logs player-level metrics under the PlayerInfo category: retention days, daily engagement
 * seconds, session time, a gameplay-to-total time ratio and completed levels. Unlike the
 * onboarding events, these use only the inherited LogEvent overload and never call MicroAnalytics.
 * Labels come from fixed label classes or from strings built at call time, and numeric metrics are
 * passed as the fourth argument.
 */
namespace SelbeDor
{
    public class PlayerInfo : CA.AnalyticsCategory<PlayerInfo>
    {
        public class Retention : CA.AnalyticsAction<Retention>
        {
            public class Days : CA.AnalyticsLabelCustom
            {
                /// <summary>
                /// The caller's daysCount string is the label itself, so its formatting decides how
                /// events group. No numeric value is sent.
                /// </summary>
                public static void LogEvent(string daysCount)
                {
                    LogEvent(CategoryName, ActionName, daysCount);
                }
            }
        }

        public class Engagement : CA.AnalyticsAction<Engagement>
        {
            public class Cumulative : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int day, int secondsSpentInDay)
                {
                    // The label is "Cumulative. Day-" followed by CA.GetAnalyticsOrder(day), and
                    // the seconds go as the value. Separate differs only in its prefix.
                    LogEvent(CategoryName, ActionName, "Cumulative. Day-" + CA.GetAnalyticsOrder(day), secondsSpentInDay);
                }
            }

            public class Separate : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int day, int secondsSpentInDay)
                {
                    LogEvent(CategoryName, ActionName, "Separate. Day-" + CA.GetAnalyticsOrder(day), secondsSpentInDay);
                }
            }
        }

        public class Gameplay : CA.AnalyticsAction<Gameplay>
        {
            public class SessionTime : CA.AnalyticsLabel<SessionTime>
            {
                public SessionTime()
                {
                }

                /// <summary>
                /// The only way in from outside, because Average is private; the value is passed
                /// through unchanged.
                /// </summary>
                public static void LogAll(int value)
                {
                    Average.LogEvent(value);
                }

                /// <summary>
                /// Its own generic base supplies the LabelName used inside it, which takes
                /// precedence over SessionTime's.
                /// </summary>
                private class Average : CA.AnalyticsLabel<Average>
                {
                    public static void LogEvent(int value)
                    {
                        LogEvent(CategoryName, ActionName, LabelName, value);
                    }
                }
            }
        }

        public class TimeRatio : CA.AnalyticsAction<TimeRatio>
        {
            public class GameplayTimeToTotalTime : CA.AnalyticsLabel<GameplayTimeToTotalTime>
            {
                public static void LogEvent(int value)
                {
                    LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }
        }

        public class LevelsCompleted : CA.AnalyticsAction<LevelsCompleted>
        {
            public class LevelsCompletedCount : CA.AnalyticsLabel<LevelsCompletedCount>
            {
                /// <summary>
                /// Same forwarding pattern as SessionTime.LogAll, through its own private Average
                /// label.
                /// </summary>
                public static void LogAll(int value)
                {
                    Average.LogEvent(value);
                }

                private class Average : CA.AnalyticsLabel<Average>
                {
                    public static void LogEvent(int value)
                    {
                        LogEvent(CategoryName, ActionName, LabelName, value);
                    }
                }
            }
        }
    }
}
