/*
 * Builds the list of upgrades the player can buy next in the current world. Upgrade is a plain
 * mutable record of target, owned level, next-level cost and type. UpgradesManager makes one for
 * each upgrade definition in the economy database, reading the owned level from cycle progress and
 * pricing the next level from the cost table or, past the table's end, from a growth formula. It
 * then sorts the list cheapest first.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SpaceClicker_Core
{
    /// <summary>
    /// Level is the owned level and NextLevelCost is the price of the next level as it was when the
    /// object was built; every property can be set, so a holder can change them later.
    /// </summary>
    public class Upgrade
    {
        private int targetID;
        private int level;
        private Cash nextLevelCost;
        private UpgradeType type;

        public Upgrade(int targetID, int level,
            Cash nextLevelCost, UpgradeType type)
        {
            this.targetID = targetID;
            this.level = level;
            this.nextLevelCost = nextLevelCost;
            this.type = type;
        }

        public int TargetID
        {
            get
            {
                return this.targetID;
            }
            set
            {
                this.targetID = value;
            }
        }
        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        public Cash NextLevelCost
        {
            get
            {
                return this.nextLevelCost;
            }
            set
            {
                this.nextLevelCost = value;
            }
        }
        public UpgradeType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }

    internal class UpgradesManager : UpgradesReader, UpgradesWriter
    {
        private CurrentCycleProgressReader currentCycleProgressReader;
        private CurrentCycleProgressWriter currentCycleProgressWriter;
        private EconomyDefinitions economyDefinitions;
        private UpgradesManagement upgradesManagement;

        public UpgradesManager(
            CurrentCycleProgressReader currentCycleProgressReader,
            CurrentCycleProgressWriter currentCycleProgressWriter,
            EconomyDefinitions economyDefinitions,
            UpgradesManagement upgradesManagement)
        {
            this.currentCycleProgressReader = currentCycleProgressReader;
            this.currentCycleProgressWriter = currentCycleProgressWriter;
            this.economyDefinitions = economyDefinitions;
            this.upgradesManagement = upgradesManagement;
        }

        public List<Upgrade> GetNextNotUnlockedUpgrades()
        {
            // The world comes from CachedPlayerData, not from the progress reader, so that cache
            // must hold the current world.
            int currentWorldID = CachedPlayerData.CachedWorldID;
            List<UpgradeInfo> upgradeInfos = DBs.UpgradesEconomyDB(currentWorldID, 1, false).UpgradesInfo;
            List<Upgrade> upgrades = new List<Upgrade>();
            foreach (UpgradeInfo info in upgradeInfos)
            {
                double cost = 0;
                int upgradeLevel = currentCycleProgressReader.GetUpgradeLevel(info.TargetID, info.UpgradeType);
                // Inside the table the price is Costs[level]. Past it, the price grows by a factor
                // of 15 per level from the last cost of the last definition in the list. For
                // example, with last cost 100, TargetID 2, type value 1 and world 0: 100 * (2 +
                // 1*10*1 + 1) * 15^level = 1300 * 15^level, which is 4,387,500 at level 3.
                if (upgradeLevel < info.Costs.Count)
                    cost = info.Costs[upgradeLevel];
                else
                {
                    double lastCost = upgradeInfos.Last().Costs.Last();
                    cost = lastCost * (info.TargetID + ((int)info.UpgradeType) * 10 * (currentWorldID + 1) + 1) * Math.Pow(15, upgradeLevel);
                }
                upgrades.Add(new Upgrade(info.TargetID, upgradeLevel, cost, info.UpgradeType));
            }
            // OrderBy is a stable sort, so upgrades with equal Coins keep their definition order.
            return upgrades.OrderBy(x => x.NextLevelCost.Coins).ToList();
        }
    }
}
