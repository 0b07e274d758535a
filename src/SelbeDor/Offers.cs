/*
 * Declares a nested tree of offer analytics events (category, then action, then label). Each label
 * class has a parameterless static LogEvent that sends its CategoryName, ActionName and LabelName
 * to two sinks in turn. The first is an unqualified three-argument LogEvent overload, reached
 * through inheritance or the static import below; the second is
 * MicroAnalytics.MicroAnalytics.LogEvent. Callers choose an event by its type path, such as
 * Offers.RateMe.Displayed.LogEvent(), and pass no data. Each class passes itself as the generic
 * argument of its base, and C# gives every closed generic type its own statics, so each base
 * instantiation keeps separate static state.
 */
using static SelbeDor.CA;

namespace SelbeDor
{
    /// <summary>
    /// Offers closes AnalyticsCategory over itself, and every action and label nested below sits
    /// under this one category. A new event is added by nesting another class here, not by passing
    /// strings at the call site.
    /// </summary>
    public class Offers : AnalyticsCategory<Offers>
    {
        /// <summary>
        /// Comeback has three labels: Skipped, Displayed and Collected. SpeedUp and SpeedUpFree
        /// repeat the same three.
        /// </summary>
        public class Comeback : AnalyticsAction<Comeback>
        {
            public class Skipped : AnalyticsLabel<Comeback.Skipped>
            {
                /// <summary>
                /// The new modifier marks this as hiding an inherited static LogEvent with the same
                /// empty parameter list, so a call through this type runs this body. The call below
                /// takes three arguments, so it binds to a different overload and does not recurse
                /// into this method.
                /// </summary>
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    // This runs only after the first call returns. If that call throws, this
                    // second sink never receives the event.
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Displayed : AnalyticsLabel<Comeback.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<Comeback.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// SpeedUp has the same label set as Comeback. The qualified argument SpeedUp.Skipped names
        /// this action's own Skipped, which is a distinct type from Comeback.Skipped despite the
        /// shared name.
        /// </summary>
        public class SpeedUp : AnalyticsAction<SpeedUp>
        {
            public class Skipped : AnalyticsLabel<SpeedUp.Skipped>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    // The order is the same as in every label here: the inherited or imported
                    // overload first, MicroAnalytics second.
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Displayed : AnalyticsLabel<SpeedUp.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<SpeedUp.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// SpeedUpFree repeats the Skipped, Displayed and Collected trio under its own action, so
        /// its counts stay apart from SpeedUp's.
        /// </summary>
        public class SpeedUpFree : AnalyticsAction<SpeedUpFree>
        {
            public class Skipped : AnalyticsLabel<SpeedUpFree.Skipped>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Displayed : AnalyticsLabel<SpeedUpFree.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<SpeedUpFree.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// FortuneWheel and FortuneWheelFree log only Displayed and Collected, with no Skipped
        /// label.
        /// </summary>
        public class FortuneWheel : AnalyticsAction<FortuneWheel>
        {
            public class Displayed : AnalyticsLabel<FortuneWheel.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<FortuneWheel.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// The qualified arguments such as FortuneWheelFree.Displayed must match the enclosing
        /// class. Pointing one at another action's label would tie this class to that label's base
        /// instantiation instead of its own.
        /// </summary>
        public class FortuneWheelFree : AnalyticsAction<FortuneWheelFree>
        {
            public class Displayed : AnalyticsLabel<FortuneWheelFree.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<FortuneWheelFree.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// ClockAccelerator and GemsStack have Skipped and Collected but no Displayed label.
        /// </summary>
        public class ClockAccelerator : AnalyticsAction<ClockAccelerator>
        {
            public class Skipped : AnalyticsLabel<ClockAccelerator.Skipped>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<ClockAccelerator.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// GemsStack has the same two-label shape as ClockAccelerator.
        /// </summary>
        public class GemsStack : AnalyticsAction<GemsStack>
        {
            public class Skipped : AnalyticsLabel<GemsStack.Skipped>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<GemsStack.Collected>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// RateMe has no Collected label. Beside Skipped and Displayed, it adds FromPopupOpened and
        /// FromSettingsOpened.
        /// </summary>
        public class RateMe : AnalyticsAction<RateMe>
        {
            public class Skipped : AnalyticsLabel<RateMe.Skipped>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Displayed : AnalyticsLabel<RateMe.Displayed>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            /// <summary>
            /// This body, like the others, sends only the three names and no payload. The popup
            /// entry point is therefore distinguished from the settings one by its label alone.
            /// </summary>
            public class FromPopupOpened : AnalyticsLabel<RateMe.FromPopupOpened>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            /// <summary>
            /// The settings-side counterpart of FromPopupOpened, with identical two-sink behaviour.
            /// </summary>
            public class FromSettingsOpened : AnalyticsLabel<RateMe.FromSettingsOpened>
            {
                public static new void LogEvent()
                {
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
        /// <summary>
        /// Reset has a single label, Collected.
        /// </summary>
        public class Reset : AnalyticsAction<Reset>
        {
            public class Collected : AnalyticsLabel<Reset.Collected>
            {
                public static new void LogEvent()
                {
                    // This is the final label in the tree. It sends the same triple to both sinks,
                    // in the same order as every other LogEvent here.
                    LogEvent(CategoryName, ActionName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
    }
}
