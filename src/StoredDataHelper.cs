/*
 * Static queries and updates over StoredData.CloudData, which must be initialised first. In-app
 * purchases are kept as a list of product ints. The notification builder picks the next goal: the
 * first level-0 building of the current world, or else the next world. It then builds a lowercase
 * title key from names and estimates the seconds until that goal is affordable from cash, income
 * and two temporary boosts, with a floor of five minutes.
 */
using SpaceClicker_Core;
using System.Linq;
using System;
using System.Runtime.InteropServices;

public class StoredDataHelper
{
    public static void BuyInApp(InAppProduct product)
    {
        // Appends even when the product is already present; IsInAppBought is true either way.
        StoredData.CloudData.InAppPurchasesData.Add((int)product);
    }

    public static bool IsInAppBought(InAppProduct product)
    {
        // Contains here is the System.Linq extension, a linear scan over the list.
        return StoredData.CloudData.InAppPurchasesData.Contains((int)product);
    }

    public static bool WasBuildingEverBought(int buildingID)
    {
        // Indexes the list by position, so this relies on the building's ID matching its index.
        return StoredData.CloudData.BuildingsProgressData[buildingID].WasEverBought;
    }

    public static LocalNotificationData GetLocalNotificationData()
    {
        return GetNotificationData();
    }

    private static LocalNotificationData GetNotificationData()
    {
        LocalNotificationData notificationData = null;

        float unlockTime = -1;
        string title = string.Empty;
        int worldId = StoredData.CloudData.CommonVariables.WorldID;

        // Building IDs are grouped by tens: with integer division, ID 23 belongs to world 2.
        BuildingProgressData building = StoredData.CloudData.BuildingsProgressData.FirstOrDefault(x => x.ID / 10 == worldId && x.Level == 0);

        if (building != null)
        {
            // Returns null at once for ID 0, before the experiment title override is applied.
            if (building.ID == 0) return null;

            BuildingVisualInfo buildingVisualInfo = DBs.BuildingsVisualInfoDB(worldId).Infos.Find(x => x.BuildingID == building.ID);

            if (buildingVisualInfo != null)
            {
                Cash cost = IdleCoreManager.UIReader.GetBuildingUpgradeCost(building.ID, 1);
                unlockTime = GetNextUnlockTime(cost);

                var worldName = DBs.UIVisuals.UIVisualInfos[StoredData.CloudData.CommonVariables.WorldID].WorldName;
                worldName = worldName.Replace(" ", string.Empty);
                worldName = worldName.ToLower();

                var buildingName = buildingVisualInfo.Name;
                buildingName = buildingName.Replace(" ", string.Empty);
                buildingName = buildingName.Replace("'", string.Empty);
                buildingName = buildingName.ToLower();

                // Spaces and apostrophes are removed before lowercasing: "Ice Moon" and "Miner's
                // Hut" give "plane_icemoon_minershut".
                title = string.Format("plane_{0}_{1}", worldName, buildingName);
            }
        }
        else
        {
            // No level-0 building remains in this world, so the target becomes the next world; if
            // no next world exists, no notification is built.
            var worldInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == worldId + 1);

            if (worldInfo != null)
            {
                Cash cost = DBs.CommonWorldSettings.WorldSettings[worldId].NextWorldUnlockCost;
                unlockTime = GetNextUnlockTime(cost);

                var worldName = worldInfo.WorldName;
                worldName = worldName.Replace(" ", string.Empty);
                worldName = worldName.ToLower();

                title = string.Format("world_{0}", worldName);
            }
        }

        // The default variant replaces any title with a fixed key, but a valid unlock time is
        // still required.
        if (NotificationVisualisationExperiment.Variant == NotificationVisualisationExperimentVariant.Default)
        {
            title = "old_notifications";
        }

        // -1 marks no estimate. An estimate of 0, from a cost that is already affordable, is
        // raised to 300 seconds.
        if (unlockTime != -1 && title != string.Empty)
        {
            float minimumDelayInSeconds = (float)TimeSpan.FromMinutes(5d).TotalSeconds;
            if (unlockTime < minimumDelayInSeconds)
            {
                unlockTime = minimumDelayInSeconds;
            }

            notificationData = new LocalNotificationData(unlockTime, title);
        }

        return notificationData;
    }

    /// <summary>
    /// Models income in three phases: both boosts active until the shorter one ends, then only the
    /// longer one until it ends, then base income alone. Each check returns as soon as a phase
    /// covers the remaining cost.
    /// </summary>
    private static float GetNextUnlockTime(Cash cost)
    {
        Cash cash = StoredData.CloudData.CommonVariables.Cash;

        Cash leftToPay = cost - cash;

        Cash plusIncome = IdleCoreManager.UIReader.GetTotalIncomes(false);

        if (leftToPay.Coins <= 0) return 0;
        if (plusIncome.Coins <= 0) return -1; // no income: the cost is never reached, so no notification

        int firstSpeedUpAdditionalMultiplier = 0;
        int secondSpeedUpAdditionalMultiplier = 0;

        double firstSpeedUpTimeLeftInSeconds = StoredData.CloudData.CommonVariables.TemporaryBoostsData[(int)TemporaryBoostType.FortuneWheelBoost].TimeLeft;
        double secondSpeedUpTimeLeftInSeconds = StoredData.CloudData.CommonVariables.TemporaryBoostsData[(int)TemporaryBoostType.SpeedUpBoost].TimeLeft;

        // Orders the boosts so that "first" is the one with less time left. The fortune wheel
        // multiplier is truncated to int before 1 is added.
        if (firstSpeedUpTimeLeftInSeconds < secondSpeedUpTimeLeftInSeconds)
        {
            firstSpeedUpAdditionalMultiplier = (int)DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier + 1;
            secondSpeedUpAdditionalMultiplier = DBs.CommonSettings.SpeedUpMultiplier;
        }
        else
        {
            firstSpeedUpAdditionalMultiplier = DBs.CommonSettings.SpeedUpMultiplier;
            secondSpeedUpAdditionalMultiplier = (int)DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier + 1;

            double tmp = firstSpeedUpTimeLeftInSeconds;
            firstSpeedUpTimeLeftInSeconds = secondSpeedUpTimeLeftInSeconds;
            secondSpeedUpTimeLeftInSeconds = tmp;
        }

        // Boost multipliers add during the overlap: income times (m1 + m2) times the shorter
        // remaining time.
        Cash firstSpeedUpPlusIncome = plusIncome * (firstSpeedUpAdditionalMultiplier + secondSpeedUpAdditionalMultiplier) * firstSpeedUpTimeLeftInSeconds;

        if (firstSpeedUpPlusIncome.Coins > leftToPay.Coins)
        {
            return Convert.ToSingle((leftToPay.Coins / firstSpeedUpPlusIncome.Coins) * firstSpeedUpTimeLeftInSeconds);
        }

        Cash secondSpeedUpPlusIncome = plusIncome * secondSpeedUpAdditionalMultiplier * (secondSpeedUpTimeLeftInSeconds - firstSpeedUpTimeLeftInSeconds);

        if (firstSpeedUpPlusIncome.Coins + secondSpeedUpPlusIncome.Coins > leftToPay.Coins)
        {
            return Convert.ToSingle(firstSpeedUpTimeLeftInSeconds + (leftToPay.Coins - firstSpeedUpPlusIncome.Coins) / secondSpeedUpPlusIncome.Coins * (secondSpeedUpTimeLeftInSeconds - firstSpeedUpTimeLeftInSeconds));
        }

        // Example: income 10, leftToPay 1000, wheel 0 s left with multiplier 1 (2 after adding 1),
        // speed-up 30 s left with multiplier 2. Phase one gives 10*4*0 = 0 and phase two 10*2*30 =
        // 600, leaving 400/10 = 40 s, so the result is 30 + 40 = 70 s.
        double leftToWait = (leftToPay.Coins - (firstSpeedUpPlusIncome.Coins + secondSpeedUpPlusIncome.Coins)) / plusIncome.Coins;

        return Convert.ToSingle(secondSpeedUpTimeLeftInSeconds + leftToWait);
    }
}
