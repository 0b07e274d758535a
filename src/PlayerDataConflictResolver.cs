/// <summary>
/// Picks which of two save snapshots wins and carries over data that neither side recognises. The
/// criteria are checked in order: engineers, world ID, building count, upgrade count and cash. The
/// first criterion on which the two differ picks the side with the larger value, and if all are
/// equal the newer snapshot wins. For example, 5 engineers each but world IDs 2 against 1 make the
/// older snapshot win. The winner's CommonVariables and each of its upgrade entries then merge
/// unknown data from both inputs.
/// </summary>
public class PlayerDataConflictResolver
{
    public static PlayerDataFacade Resolve(PlayerDataFacade older,
        PlayerDataFacade newer, PlayerDataFacade result)
    {
        var withMoreEngineers = GetObjectWithHigherNumber(older.CommonVariables.Engineers, older,
            newer.CommonVariables.Engineers, newer);

        if(withMoreEngineers != null)
        {
            // The incoming result argument is replaced on every branch, so Resolve always returns
            // older or newer itself.
            result = withMoreEngineers;
        }
        else
        {
            var withHigherWorldID = GetObjectWithHigherNumber(older.CommonVariables.WorldID, older,
                newer.CommonVariables.WorldID, newer);

            if(withHigherWorldID != null)
            {
                result = withHigherWorldID;
            }
            else
            {
                var withMoreBuildings = GetObjectWithHigherNumber(older.BuildingsProgressData.Count, older,
                    newer.BuildingsProgressData.Count, newer);
                if(withMoreBuildings != null)
                {
                    result = withMoreBuildings;
                }
                else
                {
                    var withMoreUpgrades = GetObjectWithHigherNumber(older.UpgradesProgressData.Count, older,
                        newer.UpgradesProgressData.Count, newer);

                    if(withMoreUpgrades != null)
                    {
                        result = withMoreUpgrades;
                    }
                    else
                    {
                        var withMoreCash = GetObjectWithHigherNumber(older.CommonVariables.Cash, older,
                                   newer.CommonVariables.Cash, newer);
                        if(withMoreCash != null)
                        {
                            result = withMoreCash;
                        }
                        else
                        {
                            result = newer;
                        }
                    }
                }
            }
        }

        // The merge writes into the winning facade's own objects, which are one of the two inputs.
        result.CommonVariables.MergeUnknownData(older.CommonVariables, newer.CommonVariables);
        result.UpgradesProgressData = MergeUpgradesProgressDataUnknownData(result.UpgradesProgressData, older.UpgradesProgressData, newer.UpgradesProgressData);

        return result;
    }

    private static PlayerDataList<UpgradeProgressData> MergeUpgradesProgressDataUnknownData(PlayerDataList<UpgradeProgressData> result, PlayerDataList<UpgradeProgressData> older, PlayerDataList<UpgradeProgressData> newer)
    {
        // Entries are paired by index, and null is passed for a side whose list is shorter. For
        // example, if result has 3 entries and older has 2, older is null at index 2.
        for(int i = 0; i < result.Count; i++)
        {
            UpgradeProgressData olderData = older.Count > i ? older[i] : null;
            UpgradeProgressData newerData = newer.Count > i ? newer[i] : null;
            result[i].MergeUnknownData(olderData, newerData);
        }

        return result;
    }

    private static T GetObjectWithHigherNumber<T>(double number1, T obj1, double number2, T obj2) where T : class
    {
        // Exact equality returns null, which the caller reads as a tie and moves on to the next
        // criterion. Int counts are widened to double for the comparison.
        if(number1 == number2)
        {
            return null;
        }
        else
        {
            if(number1 > number2)
            {
                return obj1;
            }
            else
            {
                return obj2;
            }
        }
    }
}
