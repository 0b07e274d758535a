/*
 * Declares the game's analytics events as nested classes whose type names become the category,
 * action and label strings, so renaming a class renames its event. Each LogEvent sends the event
 * twice. The first path goes through CA's inherited overloads, which build the ca1 to ca3 name
 * keys plus ca4_eValue or numbered extra keys and send them to Firebase, and to Facebook outside
 * the editor, on Android when analyticsEnabled holds. The second passes the same names and values
 * to MicroAnalytics.LogEvent. Labels deriving from CA.AnalyticsLabelCustom build their label text
 * from a counter.
 */
using SelbeDor.MicroAnalytics;

namespace SelbeDor
{
    /// <summary>
    /// CategoryName here is "GameInfo". Nested label classes reach it, and their enclosing action's
    /// ActionName, through static member lookup of their enclosing types.
    /// </summary>
    public class GameInfo : CA.AnalyticsCategory<GameInfo>
    {
        public class EconomyInfo :CA.AnalyticsAction<EconomyInfo> 
        {
            public class BuildingBought : CA.AnalyticsLabel<BuildingBought>
            {
                /// <summary>
                /// The first call uses the int overload, so CA writes a debug line and sends the id
                /// as ca4_eValue. MicroAnalytics instead receives the id in a dictionary under
                /// "id".
                /// </summary>
                public static void LogEvent(int id)
                {
                    LogEvent(CategoryName, ActionName, LabelName, id);
                    var additionalParameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"id", id}
                    };
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, additionalParameters);
                }
            }

            public class UpgradeBought : CA.AnalyticsLabel<UpgradeBought>
            {
                public static void LogEvent(SpaceClicker_Core.UpgradeType type, int targetID, int level)
                {
                    // The enum is cast to int so the type goes out as its numeric value; CA later
                    // turns every extra value into an invariant-culture string.
                    var additionalParameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"type", (int)type},
                        {"targetID", targetID},
                        {"level", level}
                    };


                    // CA numbers extra keys after the three name keys in enumeration order, giving
                    // keys such as ca4_type, ca5_targetID and ca6_level.
                    LogEvent(CategoryName, ActionName, LabelName, additionalParameters);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, additionalParameters);
                }
            }

            public class BuildingUpgrade : CA.AnalyticsLabel<BuildingUpgrade>
            {
                public static void LogEvent(int id, int level)
                {
                    var additionalParameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"id", id},
                        {"level", level}
                    };
                    LogEvent(CategoryName, ActionName, LabelName, additionalParameters);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, additionalParameters);
                }
            }


            public class GameReset : CA.AnalyticsLabel<GameReset>
            {
                /// <summary>
                /// incomeSpeed and buildingsInfo arrive as already formatted strings and go out
                /// unchanged; resetNumber is sent under the key "reset_num", so the extra keys run
                /// from ca4 to ca9.
                /// </summary>
                public static void LogEvent(int engineersCount, int worldID, int buildingsCount, string incomeSpeed,
                    string buildingsInfo, int resetNumber)
                {
                    var additionalParameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"engineersCount", engineersCount},
                        {"worldID", worldID},
                        {"buildingsCount", buildingsCount},
                        {"incomeSpeed", incomeSpeed},
                        {"buildingsInfo", buildingsInfo},
                        {"reset_num", resetNumber}
                    };
                    LogEvent(CategoryName, ActionName, LabelName, additionalParameters);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, additionalParameters);
                }
            }

            /// <summary>
            /// Carries the same payload as GameReset without the reset number, so its extra keys
            /// run from ca4 to ca8 under the NextWorld label.
            /// </summary>
            public class NextWorld : CA.AnalyticsLabel<NextWorld>
            {
                public static void LogEvent(int engineersCount, int worldID, int buildingsCount, string incomeSpeed,
                    string buildingsInfo)
                {
                    var additionalParameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"engineersCount", engineersCount},
                        {"worldID", worldID},
                        {"buildingsCount", buildingsCount},
                        {"incomeSpeed", incomeSpeed},
                        {"buildingsInfo", buildingsInfo}
                    };
                    LogEvent(CategoryName, ActionName, LabelName, additionalParameters);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, additionalParameters);
                }
            }
        }
    }

    /// <summary>
    /// Label class names such as Closed and Clicked repeat under different actions, so those events
    /// are told apart only by ActionName.
    /// </summary>
    public class MediationTest : CA.AnalyticsCategory<MediationTest>
    {
        public class IronSource_Interstitial : CA.AnalyticsAction<IronSource_Interstitial>
        {
            public class Closed : CA.AnalyticsLabel<Closed>
            {
                public static void LogEvent()
                {
                    // The two-argument overload fills in LabelName and a value of 0, so this sends
                    // MediationTest, IronSource_Interstitial, Closed with ca4_eValue 0.
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Clicked : CA.AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ShowAd : CA.AnalyticsLabel<ShowAd>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ShowAdFailed : CA.AnalyticsLabel<ShowAdFailed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Fetched : CA.AnalyticsLabel<Fetched>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            /// <summary>
            /// AnalyticsLabelCustom has no LabelName, so the label text is composed here.
            /// </summary>
            public class FetchFailed : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int fetchFailedCounter)
                {
                    // The counter is appended to the label, so each counter value is a separate
                    // label; for example, 3 gives "FetchFailed3". The three-argument overload adds
                    // a value of 0.
                    LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
                }
            }


            /// <summary>
            /// Uses the same scheme with its own prefix; a counter of 2 yields the label
            /// "FetchFailedNoInternet2".
            /// </summary>
            public class FetchFailedNoInternet : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int fetchFailedCounter)
                {
                    LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
                }
            }
        }

        public class IronSource_Rewarded : CA.AnalyticsAction<IronSource_Rewarded>
        {
            public class ShowVideo : CA.AnalyticsLabel<ShowVideo>
            {
                /// <summary>
                /// Convert.ToInt32 rounds the float to the nearest integer, with halves going to
                /// the even neighbour: 2.5 gives 2 and 3.5 gives 4. It throws OverflowException
                /// outside the int range, and the rounded result becomes ca4_eValue.
                /// </summary>
                public static void LogEvent(float value)
                {
                    LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                }
            }

            public class ShowFailed : CA.AnalyticsLabel<ShowFailed>
            {
                public static void LogEvent(float value)
                {
                    LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                }
            }

            public class Closed : CA.AnalyticsLabel<Closed>
            {
                public static void LogEvent(float value)
                {
                    LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));

                }
            }

            public class Loaded : CA.AnalyticsLabel<Loaded>
            {
                public static void LogEvent(float value)
                {
                    LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value));
                }
            }

            /// <summary>
            /// Uses the same counter-suffixed label scheme as the interstitial FetchFailed, but
            /// under the IronSource_Rewarded action.
            /// </summary>
            public class FetchFailed : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int fetchFailedCounter)
                {
                    LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
                }
            }

            public class FetchFailedNoInternet : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int fetchFailedCounter)
                {
                    LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);


                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
                }
            }

            /// <summary>
            /// Unlike the other rewarded labels, this one takes no value, so it logs 0.
            /// </summary>
            public class Clicked : CA.AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class IronSource_Banner : CA.AnalyticsAction<IronSource_Banner>
        {
            /// <summary>
            /// AvailableInSession carries no value, so both CA's debug line and ca4_eValue show 0.
            /// </summary>
            public class AvailableInSession : CA.AnalyticsLabel<AvailableInSession>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Clicked : CA.AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
    }
}
