/*
 * Reports a building upgrade as one event that carries the building id, its upgrade count and its
 * level after the upgrade.
 */
using static SelbeDor.CA;
using System.Collections.Generic;

namespace SelbeDor
{
    public class PlayerPerformance : AnalyticsCategory<PlayerPerformance>
    {
        public class BuildingProgressInfo : AnalyticsAction<BuildingProgressInfo>
        {
            public class BuildingUpgraded : AnalyticsLabel<BuildingUpgraded>
            {
                public static void LogEvent(int id, int upgradesCount, int levelAfterUpgrade)
                {

                    var dictionary = new Dictionary<string, object>()
                    {
                        { "id", id },
                        { "upgradesCount", upgradesCount },
                        { "levelAfterUpgrade", levelAfterUpgrade }
                    };

                    // The same dictionary goes first to the four-argument LogEvent resolved from
                    // the base classes or the CA import, then to MicroAnalytics, which stores each
                    // value as an invariant-culture string.
                    LogEvent(CategoryName, ActionName, LabelName, dictionary);
                    SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent(CategoryName,
                        ActionName,
                        LabelName,
                        dictionary);
                }
            }
        }
    }
}
