/*
 * Answers economy queries on demand. Base income, cycle time and upgrade cost come from
 * EconomyDefinitions at the building's current level, which it reads through
 * CurrentCycleProgressReader. GetBuildingIncome then scales the base income by a product of
 * multiplier groups: upgrade levels, engineer count, active temporary bonuses and the pocket
 * booster level. GetTotalIncomes divides each owned building's per-cycle income by its cycle time
 * and adds the resulting rates. Nothing is cached, so every call reflects the progress state at
 * that moment.
 */
using System;

namespace SpaceClicker_Core
{
    //reads data by request
    internal class BuildingsEconomyReaderImpl : BuildingsEconomyReader
    {
        private CurrentCycleProgressReader currentCycleProgressReader;
        private EconomyDefinitions economyDefinitions;
        private UpgradesReader upgradesReader;

        public BuildingsEconomyReaderImpl(CurrentCycleProgressReader currentCycleProgressReader,
                                          EconomyDefinitions economyDefinitions,
                                          UpgradesReader upgradesReader)
        {
            this.currentCycleProgressReader = currentCycleProgressReader;
            this.economyDefinitions = economyDefinitions;
            this.upgradesReader = upgradesReader;
        }

        /// <summary>
        /// Buildings whose cached level is 0 are skipped and add nothing; e.g. an income of 50
        /// coins over a 2-second cycle adds 25 to the sum.
        /// </summary>
        public Cash GetTotalIncomes(bool withTemporaryBoosts = true)
        {
            var sum = new Cash();
            var buildingsDB = DBs.BuildingsEconomyDB(CachedPlayerData.CachedWorldID, 1, false);

            foreach (BuildingInfo buildingInfo in buildingsDB.Buildings)
            {
                if (CachedPlayerData.GetBuildingLevel(buildingInfo.BuildingID) > 0)
                {
                    Cash income = GetBuildingIncome(buildingInfo.BuildingID, withTemporaryBoosts);
                    double time = GetBuildingIncomeRequiredTime(buildingInfo.BuildingID, CachedPlayerData.GetBuildingLevel(buildingInfo.BuildingID));
                    double ratio = income.Coins / time;
                    // The double rate is converted to Cash implicitly before the addition.
                    sum += ratio;
                }
            }
            return sum;
        }

        public Cash GetBuildingUpgradeCost(int buildingID, int count = 1)
        {
            return economyDefinitions.GetBuildingUpgradeCost(buildingID, currentCycleProgressReader.GetBuildingLevel(buildingID), count);
        }

        public Cash GetBuildingIncome(int buildingID, bool withTemporaryBoosts)
        {
            Cash resultIncome = economyDefinitions.GetBuildingIncome(buildingID, currentCycleProgressReader.GetBuildingLevel(buildingID));

            //summary summarized multipliers need to be determined before multiplying process, but after getting the basic income value
            double resultingBuildingMultipliers = 1;       //through this value income is multiplied

            // The two upgrade bonuses are added into one factor rather than multiplied, e.g. a
            // building bonus of 0.4 and a cash bonus of 0.2 give 1 + 0.4 + 0.2 = 1.6.
            double permanentMultipliersSum = 1;
            double buildingIncomeMultiplier = GetBuildingIncomeMultiplier(buildingID, UpgradeType.BuildingIncomeUpgrade);
            double cashMultiplier = GetCashMultiplier();
            double engineersMultiplier = GetEngineersMultiplier();

            permanentMultipliersSum += buildingIncomeMultiplier + cashMultiplier;
            resultingBuildingMultipliers *= permanentMultipliersSum;
            // Engineers multiply separately, and GetEngineersMultiplier already includes its own
            // base of 1.
            resultingBuildingMultipliers *= engineersMultiplier;

            // Passing false leaves out the speed-up and fortune-wheel bonuses; the pocket booster
            // below applies in both cases.
            if (withTemporaryBoosts)
            {
                double temporarilyMultipliersSum = 1;
                int speedUpMultiplier = GetSpeedUpMultiplier();
                int fortuneWheelMultiplier = GetFortuneWheelMultiplier();

                temporarilyMultipliersSum += speedUpMultiplier;
                temporarilyMultipliersSum += fortuneWheelMultiplier;
                // With both bonuses inactive this factor is 1; e.g. a speed-up of 2 and a fortune
                // wheel of 3 give 1 + 2 + 3 = 6.
                resultingBuildingMultipliers *= temporarilyMultipliersSum;
            }

            double pocketBoosterMultipliersSum = 1;
            double pocketBoosterMultiplier = GetPermanentBoostsMultiplier();

            // Adding 1 to 2^level - 1 makes this factor exactly 2^level, e.g. level 3 gives ×8.
            pocketBoosterMultipliersSum += pocketBoosterMultiplier;
            resultingBuildingMultipliers *= pocketBoosterMultipliersSum;

            // Final income is base × upgrades × engineers × temporary × booster, e.g. 100 × 1.6 ×
            // 1.5 × 1 × 8 = 1920.
            resultIncome *= resultingBuildingMultipliers;

            return resultIncome;
        }

        public double GetBuildingIncomeRequiredTime(int buildingID, int buildingLevel)
        {
            return economyDefinitions.GetBuildingIncomeTime(buildingID, buildingLevel);
        }

        /// <summary>
        /// Returns the share of the current cycle already done, e.g. 3 of 4 seconds gives 0.75; the
        /// result is not clamped here.
        /// </summary>
        public double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel)
        {
            double currentProgress = currentCycleProgressReader.GetBuildingIncomeProgress(buildingID);
            double requiredTime = GetBuildingIncomeRequiredTime(buildingID, buildingLevel);
            return currentProgress / requiredTime;
        }

        //checks how many lvls should be aviable to comfortable buying
        public int GetBuildingAvailableUpgradesCount(int buildingID)
        {
            return economyDefinitions.GetBuildingAvailableUpgradesCount(buildingID);
        }

        /// <summary>
        /// Grows linearly with upgrade level: level 4 with an UpgradeMultiplier of 0.1 gives 0.4,
        /// and level 0 adds nothing.
        /// </summary>
        private double GetBuildingIncomeMultiplier(int buildingID, UpgradeType upgradeType)
        {
            return currentCycleProgressReader.GetUpgradeLevel(buildingID, upgradeType) * DBs.CommonSettings.UpgradeMultiplier;
        }

        /// <summary>
        /// Cash upgrades are read under ID 0 and apply to every building alike.
        /// </summary>
        private double GetCashMultiplier()
        {
            return currentCycleProgressReader.GetUpgradeLevel(0, UpgradeType.CashIncomeUpgrade) * DBs.CommonSettings.UpgradeMultiplier;
        }
        
        /// <summary>
        /// Starts at 1, so with no engineers this factor leaves income unchanged.
        /// </summary>
        private double GetEngineersMultiplier()
        {
            double multiplier = 1;
            double engineersCount = currentCycleProgressReader.GetCurrentEngineersCount();
            multiplier += engineersCount * DBs.CommonSettings.BonusPerEngineer;
            return multiplier;
        }

        /// <summary>
        /// Temporary bonus 1 is the speed-up; while it is inactive this returns 0, so the temporary
        /// sum keeps its base of 1.
        /// </summary>
        private int GetSpeedUpMultiplier()
        {
            int multiplier = 0;
            if (currentCycleProgressReader.IsTemporaryBonusActive((int)TemporaryBoostType.SpeedUpBoost))
            {
                multiplier += DBs.CommonSettings.SpeedUpMultiplier;
            }
            return multiplier;
        }
        /// <summary>
        /// Temporary bonus 0 is the fortune wheel; the configured multiplier is truncated to int
        /// before 1 is added, e.g. 2.7 becomes 3.
        /// </summary>
        private int GetFortuneWheelMultiplier()
        {
            int multiplier = 0;

            if (currentCycleProgressReader.IsTemporaryBonusActive((int)TemporaryBoostType.FortuneWheelBoost))
            {
                multiplier += (int) DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier + 1;
            }
            return multiplier;
        }

        /// <summary>
        /// Level 0 returns 0, so the booster factor stays 1; at any higher level the result is
        /// 2^level - 1.
        /// </summary>
        private double GetPermanentBoostsMultiplier()
        {
            int currentPocketBoosterLevel = currentCycleProgressReader.GetPocketBoosterLevel();
            int multiplier = 0;
            if (currentPocketBoosterLevel == 0)
            {
                return multiplier;
            }
            else
            {
                return multiplier + Math.Pow(2, currentPocketBoosterLevel) - 1;
            }
        }
    }
}
