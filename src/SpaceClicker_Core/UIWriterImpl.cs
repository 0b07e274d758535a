/*
 * Carries out the player's spending and progress actions. Each Try method first checks current
 * cash against a cost, and only when the cash covers it writes the change through the
 * cycle-progress writer, logs analytics and fires CoreEvents so listeners can refresh. A building
 * upgrade also pays out the income already due when the new level changes the income interval. It
 * keeps a running "building,count" tally in device data, which is logged whenever the player
 * switches to another building. Advancing and resetting change the world ID and then call the
 * static event actions directly, and a reset turns the run into engineers before the progress is
 * wiped.
 */
using UnityEngine;
using System;
using System.Linq;

namespace SpaceClicker_Core
{
    /// <summary>
    /// Keeps no state of its own: every read goes to the progress and economy readers, and every
    /// change goes to the writer passed in.
    /// </summary>
    internal class UIWriterImpl : UIWriter
    {
        private CurrentCycleProgressWriter currentCycleProgressWriter;
        private CurrentCycleProgressReader currentCycleProgressReader;
        private BuildingsEconomyReader buildingsEconomyReader;
        private CoreEvents coreEvents;

        public UIWriterImpl(
            CurrentCycleProgressWriter currentCycleProgressWriter,
            CurrentCycleProgressReader currentCycleProgressReader,
            BuildingsEconomyReader buildingsEconomyReader,
            CoreEvents coreEvents)
        {
            this.currentCycleProgressWriter = currentCycleProgressWriter;
            this.currentCycleProgressReader = currentCycleProgressReader;
            this.buildingsEconomyReader = buildingsEconomyReader;
            this.coreEvents = coreEvents;
        }

        /// <summary>
        /// Buys count levels of buildingID at once, at the price the economy reader gives for that
        /// count. When cash falls short, nothing changes and no event fires.
        /// </summary>
        public void TryUpgradeBuilding(int buildingID, int count = 1)
        {
            Cash upgradeCost = buildingsEconomyReader.GetBuildingUpgradeCost(buildingID, count);
            if (currentCycleProgressReader.GetCurrentCash().HasAmmount(upgradeCost))
            {
                int buildingOwnedLevel = currentCycleProgressReader.GetBuildingLevel(buildingID);

                // The first purchase of building 0 is sent to the one-time report helper under the
                // key "FirstBuildingBought".
                if (buildingID == 0 && buildingOwnedLevel == 0)
                {
                    CAHelper.TryReportOneTimeEvent(SelbeDor.Onboarding.Milestones.FirstBuildingBought.LogEvent, "FirstBuildingBought");
                }

                // These are the income intervals at the owned level and at the level after this
                // purchase. When they differ, the income already due is credited and the
                // building's progress is set to zero, so progress from the old interval is not
                // carried into the new one.
                double currentIncomingRequiredTime = buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingID, buildingOwnedLevel);
                double nextLevelIncomingRequiredTime = buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingID, buildingOwnedLevel + count);

                if (currentIncomingRequiredTime != nextLevelIncomingRequiredTime)
                {
                    currentCycleProgressWriter.AddCurrentCash(buildingsEconomyReader.GetBuildingIncome(buildingID, true));

                    SetBuildingIncomeProgress(buildingID, 0);
                }

                // The level is raised before the cost is subtracted, and both use the cost read
                // before the upgrade.
                currentCycleProgressWriter.UpgradeBuilding(buildingID, count);
                currentCycleProgressWriter.AddCurrentCash(-upgradeCost);

                // This rises by one whatever count is, so it equals 1 only when the building was
                // at level 0 before this call. For example, level 0 bought with count 10 still
                // takes the "bought" branch.
                buildingOwnedLevel++;

                if (buildingOwnedLevel == 1)
                {
                    SelbeDor.GameInfo.EconomyInfo.BuildingBought.LogEvent(buildingID);
                    if (!currentCycleProgressReader.WasBuildingEverBought(buildingID))
                    {
                        currentCycleProgressWriter.SetBuildingEverBought(buildingID, true);
                    }
                    CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.BuildingMilestones.FirtTimeBuildingBought.LogEvent(buildingID),
                        "FirstTimeBuildingBought_" + buildingID);
                    coreEvents.OnBuildingBought(buildingID);
                }
                else
                    coreEvents.OnBuildingUpgraded(buildingID);

                // BuildingProgressTracker stores "id,count" for the building upgraded most
                // recently and how many levels it has gained in a row. For example, with tracker
                // "2,5", upgrading building 2 by 3 stores "2,8". Upgrading building 4 by 1 instead
                // first logs building 2 with 5 upgrades and its current level, then stores "4,1".
                if (DeviceData.BuildingProgressTracker != string.Empty)
                {
                    string[] infos = DeviceData.BuildingProgressTracker.Split(',');
                    // Both fields must be integers, because Convert.ToInt32 throws FormatException
                    // on any other text.
                    int previousID = Convert.ToInt32(infos[0]);
                    int upgradeCount = Convert.ToInt32(infos[1]);

                    if (previousID == buildingID)
                    {
                        upgradeCount += count;
                    }
                    else
                    {
                        SelbeDor.PlayerPerformance.BuildingProgressInfo.BuildingUpgraded.LogEvent(
                            previousID,
                            upgradeCount,
                            currentCycleProgressReader.GetBuildingLevel(previousID)
                            );
                        previousID = buildingID;
                        upgradeCount = count;
                    }
                    DeviceData.BuildingProgressTracker = string.Format("{0},{1}", previousID, upgradeCount);
                }
                else
                    DeviceData.BuildingProgressTracker = string.Format("{0},{1}", buildingID, count);

                // Fires for first purchases and for upgrades alike.
                coreEvents.OnTotalIncomesChanged();
            }
        }

        public void SetBuildingIncomeProgress(int buildingID, double value)
        {
            currentCycleProgressWriter.SetBuildingIncomeProgress(buildingID, value);
        }

        /// <summary>
        /// The cost and level come from the Upgrade passed in and are not re-read from the economy
        /// tables, so that object must describe the upgrade's current state.
        /// </summary>
        public void TryBuyUpgrade(Upgrade upgrade)
        {
            int currentWorldID = CachedPlayerData.CachedWorldID;
            if (currentCycleProgressReader.GetCurrentCash().HasAmmount(upgrade.NextLevelCost))
            {
                // At level 0, an upgrade with TargetID 0 to 4 reports one of five onboarding
                // milestones with the building count and the level summary; other targets report
                // none. The lambdas read those values only when the helper runs them.
                if (upgrade.Level == 0)
                {
                    switch (upgrade.TargetID)
                    {
                        case 0:
                            CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FirstUpgradeBought.LogEvent(
                                currentCycleProgressReader.GetCurrentBuildingsCount(), currentCycleProgressReader.GetCurrentBuildingsLevelInformation()), "FirstUpgradeBought");
                            break;
                        case 1:
                            CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.SecondUpgradeBought.LogEvent(
                                currentCycleProgressReader.GetCurrentBuildingsCount(), currentCycleProgressReader.GetCurrentBuildingsLevelInformation()), "SecondUpgradeBought");
                            break;
                        case 2:
                            CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.ThirdUpgradeBought.LogEvent(
                                currentCycleProgressReader.GetCurrentBuildingsCount(), currentCycleProgressReader.GetCurrentBuildingsLevelInformation()), "ThirdUpgradeBought");
                            break;
                        case 3:
                            CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FourthUpgradeBought.LogEvent(
                                currentCycleProgressReader.GetCurrentBuildingsCount(), currentCycleProgressReader.GetCurrentBuildingsLevelInformation()), "FourthUpgradeBought");
                            break;
                        case 4:
                            CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FifthUpgradeBought.LogEvent(
                                currentCycleProgressReader.GetCurrentBuildingsCount(), currentCycleProgressReader.GetCurrentBuildingsLevelInformation()), "FifthUpgradeBought");
                            break;
                    }
                }

                // The writer gets the whole Upgrade object. Cash is then lowered by NextLevelCost,
                // and analytics logs the Level read from that same object.
                currentCycleProgressWriter.SetUpgradeLevel(upgrade);
                currentCycleProgressWriter.AddCurrentCash(-upgrade.NextLevelCost);

                SelbeDor.GameInfo.EconomyInfo.UpgradeBought.LogEvent(upgrade.Type, upgrade.TargetID, upgrade.Level);

                coreEvents.OnUpgradeBought();
                coreEvents.OnTotalIncomesChanged();
            }
        }

        /// <summary>
        /// The unlock cost is taken from WorldSettings at the current world ID, so that ID must be
        /// a valid index into the list.
        /// </summary>
        public void TryGoToNextWorld()
        {
            Cash cashRequired = DBs.CommonWorldSettings.WorldSettings[currentCycleProgressReader.GetCurrentWorldID()].NextWorldUnlockCost;

            if (currentCycleProgressReader.GetCurrentCash().HasAmmount(cashRequired))
            {
                int worldID = currentCycleProgressReader.GetCurrentWorldID();
                int buildingsCount = currentCycleProgressReader.GetCurrentBuildingsCount();
                // The total income is formatted as mantissa, "E+" and exponent; for example, value
                // "1.5" with exponent 12 gives "1.5E+12".
                string incomeSpeed = string.Format("{0}E+{1}", IdleCoreManager.UIReader.GetTotalIncomes(true).ValueAsString().value,
                    IdleCoreManager.UIReader.GetTotalIncomes(true).ValueAsString().exponent);
                int engineersCount = (int)currentCycleProgressReader.GetCurrentEngineersCount();
                string buildingsInfo = currentCycleProgressReader.GetCurrentBuildingsLevelInformation();

                // This flag is set whenever the cash suffices, before the check below on whether a
                // next world exists.
                DeviceData.FirstBuildingUpgradeAfterWorldAdvance = true;

                // Leaving world 0 marks the second world as seen and reports the first-advance
                // milestone.
                if (worldID == 0)
                {
                    SetSecondWorldSeen();
                    CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FirstAdvance.LogEvent(
                        engineersCount, worldID, buildingsCount, incomeSpeed, buildingsInfo
                    ), "FirstAdvance");
                }

                // The move happens only while UIVisualInfos has an entry for the next index, so
                // its count limits how many worlds can be reached.
                if (worldID + 1 < DBs.UIVisuals.UIVisualInfos.Count)
                {
                    SelbeDor.GameInfo.EconomyInfo.NextWorld.LogEvent(
                        engineersCount, worldID, buildingsCount, incomeSpeed, buildingsInfo);

                    // The new ID is written first, so OnWorldChanged and the listeners read the
                    // new world from the reader.
                    currentCycleProgressWriter.SetCurrentWorldID(currentCycleProgressReader.GetCurrentWorldID() + 1);
                    currentCycleProgressWriter.OnWorldChanged();
                    CoreEventsUnityImpl.OnWorldChangedAction(currentCycleProgressReader.GetCurrentWorldID());
                    CoreEventsUnityImpl.OnUIRefreshAction();
                }
            }
        }

        /// <summary>
        /// Ends the run with no cash check: engineers earned this run are added to the current
        /// count, progress is wiped and the world goes back to 0. For example, 10 engineers owned
        /// and 7.9 earned with videoBonus gives 7.9 * 1.2 = 9.48, a total of 19.48, floored to 19.
        /// </summary>
        public void TryResetWorld(bool videoBonus = false)
        {
            // All analytics inputs are read before any write, so the reset event describes the run
            // that is ending.
            double engineersAmountAfterReset = currentCycleProgressReader.GetEngineersCountAfterReset();
            double engineersAmount = currentCycleProgressReader.GetCurrentEngineersCount();
            int worldID = currentCycleProgressReader.GetCurrentWorldID();
            int buildingsCount = currentCycleProgressReader.GetCurrentBuildingsCount();
            string incomeSpeed = string.Format("{0}E+{1}", IdleCoreManager.UIReader.GetTotalIncomes(true).ValueAsString().value,
                IdleCoreManager.UIReader.GetTotalIncomes(true).ValueAsString().exponent);
            string buildingsInfo = currentCycleProgressReader.GetCurrentBuildingsLevelInformation();
            int resetCount = currentCycleProgressReader.GetResetNumber();

            if (videoBonus)
                engineersAmountAfterReset *= 1.2f;

            // Zero engineers before this reset is treated as the first reset.
            if (engineersAmount == 0)
            {
                CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FirstReset.LogEvent(
                    worldID, buildingsCount, incomeSpeed, buildingsInfo), "FirstReset");
            }

            SelbeDor.GameInfo.EconomyInfo.GameReset.LogEvent((int)Math.Floor(engineersAmount),
                worldID, buildingsCount, incomeSpeed, buildingsInfo, resetCount);


            // Flooring comes after the addition, so any fraction of the combined total is dropped
            // rather than stored.
            engineersAmount += engineersAmountAfterReset;
            engineersAmount = Math.Floor(engineersAmount);

            // OnWorldReset runs before the engineer count and world ID are written, so those two
            // values come after whatever the wipe does.
            currentCycleProgressWriter.SetResetNumber(resetCount + 1);
            currentCycleProgressWriter.OnWorldReset();
            currentCycleProgressWriter.SetCurrentEngineersCount(engineersAmount);
            currentCycleProgressWriter.SetCurrentWorldID(0);

            // Reset listeners run first, then the UI refresh, then world-changed with world 0.
            CoreEventsUnityImpl.OnWorldResetAction();
            CoreEventsUnityImpl.OnUIRefreshAction();
            CoreEventsUnityImpl.OnWorldChangedAction(0);
        }

        public void ClaimDoubleUpVideoBonus(double income)
        {
            currentCycleProgressWriter.AddCurrentCash(new Cash(income));
        }

        /// <summary>
        /// The bonus and shop claims below pass straight to the progress writer, with no cash check
        /// or event fired here.
        /// </summary>
        public void ClaimSpeedUpBonus()
        {
            currentCycleProgressWriter.ActivateTemporaryBoost(TemporaryBoostType.SpeedUpBoost);
        }

        public void ClaimFortuneWheelBonus()
        {
            currentCycleProgressWriter.ActivateTemporaryBoost(TemporaryBoostType.FortuneWheelBoost);
        }

        public void TryBuyPremiumProduct(PremiumShopProduct type)
        {
            currentCycleProgressWriter.TryBuyPremiumProduct(type);
        }

        public void SetSecondWorldSeen()
        {
            currentCycleProgressWriter.SetSecondWorldSeen();
        }

        public void ClaimGemsStackProduct()
        {
            currentCycleProgressWriter.AddGemsStackReward();
        }

    }
}
