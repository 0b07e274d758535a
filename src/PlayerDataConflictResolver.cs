public class PlayerDataConflictResolver
{
    public static PlayerDataFacade Resolve(PlayerDataFacade older,
        PlayerDataFacade newer, PlayerDataFacade result)
    {
        var engineers = GetObjectWithHigherNumber(older.CommonVariables.Engineers, older,
            newer.CommonVariables.Engineers, newer);

        if(engineers != null)
        {
            result = engineers;
        }
        else
        {
            var worldID = GetObjectWithHigherNumber(older.CommonVariables.WorldID, older,
                newer.CommonVariables.WorldID, newer);

            if(worldID != null)
            {
                result = worldID;
            }
            else
            {
                var buildingsCount = GetObjectWithHigherNumber(older.BuildingsProgressData.Count, older,
                    newer.BuildingsProgressData.Count, newer);
                if(buildingsCount != null)
                {
                    result = buildingsCount;
                }
                else
                {
                    var upgradesCount = GetObjectWithHigherNumber(older.UpgradesProgressData.Count, older,
                        newer.UpgradesProgressData.Count, newer);

                    if(upgradesCount != null)
                    {
                        result = upgradesCount;
                    }
                    else
                    {
                        var cash = GetObjectWithHigherNumber(older.CommonVariables.Cash, older,
                                   newer.CommonVariables.Cash, newer);
                        if(cash != null)
                        {
                            result = cash;
                        }
                        else
                        {
                            result = newer;
                        }
                    }
                }
            }
        }

        result.CommonVariables.MergeUnknownData(older.CommonVariables, newer.CommonVariables);
        result.UpgradesProgressData = MergeUpgradesProgessDataUnknownData(result.UpgradesProgressData, older.UpgradesProgressData, newer.UpgradesProgressData);

        return result;
    }

    private static PlayerDataList<UpgradeProgressData> MergeUpgradesProgessDataUnknownData(PlayerDataList<UpgradeProgressData> result, PlayerDataList<UpgradeProgressData> older, PlayerDataList<UpgradeProgressData> newer)
    {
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
