/*
 * Records the game's onboarding milestones as analytics events. Each milestone is a nested label
 * class under the Onboarding category and the Milestones or BuildingMilestones action. Every
 * LogEvent method here sends the same category, action and label to two sinks in a fixed order:
 * first the inherited LogEvent overload, then MicroAnalytics.MicroAnalytics.LogEvent. Milestones
 * that carry game state put it in a fresh string-to-object dictionary with fixed keys and pass
 * that one dictionary to both calls. Nothing is stored between calls, so callers decide when and
 * how often each milestone is logged.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    /// <summary>
    /// The category is the root, the nested classes are actions, and the classes inside those are
    /// labels, following their generic base types. The nesting path therefore matches the category,
    /// action and label names sent with each event.
    /// </summary>
    public class Onboarding : CA.AnalyticsCategory<Onboarding>
    {
        /// <summary>
        /// Labels under this action use the generic label base, so each one passes its own
        /// LabelName rather than a string built at call time.
        /// </summary>
        public class Milestones : CA.AnalyticsAction<Milestones>
        {
            public class AppStarted : CA.AnalyticsLabel<AppStarted>
            {
                /// <summary>
                /// The parameterless method calls the inherited three-argument overload by overload
                /// resolution, not itself. Both lines are needed for the two sinks to record the
                /// same set of milestones.
                /// </summary>
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class GameStarted : CA.AnalyticsLabel<GameStarted>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// A plain click milestone with no extras; it has the same two-call shape as
            /// AppStarted.
            /// </summary>
            public class WelcomePopupBeginButtonClick : CA.AnalyticsLabel<WelcomePopupBeginButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// Carries no building details, unlike the upgrade milestones that follow.
            /// </summary>
            public class FirstBuildingBought : CA.AnalyticsLabel<FirstBuildingBought>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class UpgradesScreenButtonClick : CA.AnalyticsLabel<UpgradesScreenButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class FirstUpgradeBought : CA.AnalyticsLabel<FirstUpgradeBought>
            {
                /// <summary>
                /// Both arguments go in as extras. buildingsCount is boxed to object, and a null
                /// buildingsInfo is accepted because dictionary values may be null. Example: (3,
                /// "a:1") gives extras {buildingsCount: 3, buildingsInfo: "a:1"}.
                /// </summary>
                public static void LogEvent(int buildingsCount, string buildingsInfo)
                {
                    // A new dictionary is built on each call. Add throws on a repeated key, and
                    // the two keys here are distinct literals.
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("buildingsInfo", buildingsInfo);

                    // The same dictionary instance goes to both calls, after both keys have been
                    // added.
                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            /// <summary>
            /// Same payload shape as FirstUpgradeBought, so these upgrade events can be told apart
            /// only by their label class.
            /// </summary>
            public class SecondUpgradeBought : CA.AnalyticsLabel<SecondUpgradeBought>
            {
                public static void LogEvent(int buildingsCount, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            /// <summary>
            /// Third of the identically shaped upgrade milestones; the key names must stay in step
            /// with the others for the payloads to line up.
            /// </summary>
            public class ThirdUpgradeBought : CA.AnalyticsLabel<ThirdUpgradeBought>
            {
                public static void LogEvent(int buildingsCount, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            public class FourthUpgradeBought : CA.AnalyticsLabel<FourthUpgradeBought>
            {
                public static void LogEvent(int buildingsCount, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            /// <summary>
            /// Last of the upgrade milestones; there is no general counter, so a sixth would need
            /// its own label class.
            /// </summary>
            public class FifthUpgradeBought : CA.AnalyticsLabel<FifthUpgradeBought>
            {
                public static void LogEvent(int buildingsCount, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            /// <summary>
            /// A plain click milestone with no extras.
            /// </summary>
            public class ResetScreenButtonClick : CA.AnalyticsLabel<ResetScreenButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class FirstReset : CA.AnalyticsLabel<FirstReset>
            {
                /// <summary>
                /// Extends the upgrade payload with worldID and incomeSpeed. incomeSpeed is sent as
                /// a string, so the caller decides its formatting.
                /// </summary>
                public static void LogEvent(int worldID, int buildingsCount, string incomeSpeed, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("worldID", worldID);
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("incomeSpeed", incomeSpeed);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }


            public class FortuneWheelScreenButtonClick : CA.AnalyticsLabel<FortuneWheelScreenButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// Nothing here stops repeat calls, so a second spin logged through this class would
            /// produce another event with the same label.
            /// </summary>
            public class FortuneWheelFirstSpin : CA.AnalyticsLabel<FortuneWheelFirstSpin>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// First, second and third displays are separate label classes rather than one label
            /// with a counter, so each ordinal is its own label.
            /// </summary>
            public class FirstSpeedUpButtonDisplayed : CA.AnalyticsLabel<FirstSpeedUpButtonDisplayed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class SecondSpeedUpButtonDisplayed : CA.AnalyticsLabel<SecondSpeedUpButtonDisplayed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ThirdSpeedUpButtonDisplayed : CA.AnalyticsLabel<ThirdSpeedUpButtonDisplayed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// Has no ordinal, unlike the displayed and collected milestones around it, so every
            /// click shares one label.
            /// </summary>
            public class SpeedUpButtonClick : CA.AnalyticsLabel<SpeedUpButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class FirstSpeedUpCollected : CA.AnalyticsLabel<FirstSpeedUpCollected>
            {
                /// <summary>
                /// Only worldID is attached, under the same key name that FirstReset and
                /// FirstAdvance use.
                /// </summary>
                public static void LogEvent(int worldID)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("worldID", worldID);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            public class SecondSpeedUpCollected : CA.AnalyticsLabel<SecondSpeedUpCollected>
            {
                public static void LogEvent(int worldID)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("worldID", worldID);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            public class ThirdSpeedUpCollected : CA.AnalyticsLabel<ThirdSpeedUpCollected>
            {
                public static void LogEvent(int worldID)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("worldID", worldID);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            public class FirstAdvance : CA.AnalyticsLabel<FirstAdvance>
            {
                /// <summary>
                /// The largest payload, with five keys. Example: (2, 1, 12, "5/s", info) gives
                /// engineersCount 2, worldID 1, buildingsCount 12, incomeSpeed "5/s" and
                /// buildingsInfo info.
                /// </summary>
                public static void LogEvent(int engineersCount, int worldID, int buildingsCount, string incomeSpeed, string buildingsInfo)
                {
                    Dictionary<string, object> extras = new Dictionary<string, object>();
                    extras.Add("engineersCount", engineersCount);
                    extras.Add("worldID", worldID);
                    extras.Add("buildingsCount", buildingsCount);
                    extras.Add("incomeSpeed", incomeSpeed);
                    extras.Add("buildingsInfo", buildingsInfo);

                    LogEvent(CategoryName, ActionName, LabelName, extras);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, extras);
                }
            }

            /// <summary>
            /// The last label under Milestones; a plain click with no extras.
            /// </summary>
            public class ShopScreenButtonClick : CA.AnalyticsLabel<ShopScreenButtonClick>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }


        /// <summary>
        /// The action for per-building first purchases, whose label is computed at call time
        /// instead of coming from a label class.
        /// </summary>
        public class BuildingMilestones : CA.AnalyticsAction<BuildingMilestones>
        {
            /// <summary>
            /// Derives from the non-generic custom label base and has no LabelName; the label is
            /// the building id as text. Example: id 7 logs label "7", so each distinct id becomes a
            /// distinct label.
            /// </summary>
            public class FirtTimeBuildingBought : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int id)
                {
                   // id.ToString() is evaluated separately for each call, and both calls produce
                   // the same text.
                   LogEvent(CategoryName, ActionName, id.ToString());
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, id.ToString());
                }
            }
        }
    }
}
