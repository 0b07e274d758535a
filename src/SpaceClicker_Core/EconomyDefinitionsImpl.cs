/*
 * Looks up building cycle time, upgrade cost and income for the current world's economy table. The
 * world comes from CachedPlayerData and the table row from the building ID modulo 10, so IDs 3, 13
 * and 23 use the same slot within their own worlds. Levels past the end of a table are clamped to
 * the last row for time and income, while cost keeps doubling per extra level.
 * GetBuildingAvailableUpgradesCount chains single-level cost lookups against the current cash.
 */
using System;
using System.Linq;

namespace SpaceClicker_Core
{
	internal class EconomyDefinitionsImpl : EconomyDefinitions
	{
		public double GetBuildingIncomeTime(int buildingID, int level)
		{
			int worldID = CachedPlayerData.CachedWorldID;
			int buildingIndex = buildingID % 10;
			BuildingLevelInfo buildingLevelInfo;

			// Level 0 reports a cycle time of zero before any table access.
			if (level == 0) return 0;

			if (level < DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Count)
			{
				buildingLevelInfo = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[level];
			}
			else
			{
				int index = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Count - 1;
				buildingLevelInfo = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[index];
			}

			return buildingLevelInfo.Time;
		}

		public Cash GetBuildingUpgradeCost(int buildingID, int level, int count = 1)
		{
			int worldID = CachedPlayerData.CachedWorldID;
			int buildingIndex = buildingID % 10;
			Cash cost = 0;

			// When the whole range from level to level+count-1 lies inside the table, the cost is
			// a plain sum of table rows.
			if (level + count - 1 < DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Count)
			{
				for (int i = 0; i < count; i++)
				{
					cost += DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[level + i].Cost;
				}
			}
			else
			{
				int index = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Count - 1;

				for (int i = 0; i < count; i++)
				{
					// Past the last row, cost doubles for each level beyond it. With last index 4,
					// buying 3 levels from level 3 costs Cost[3] + Cost[4]×1 + Cost[4]×2.
					double growthFactor = Math.Pow(2, level - index + i);
					cost.Coins += level + i < index ? DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[level + i].Cost :
					                   DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[index].Cost * growthFactor;
				}
			}

			return cost;
		}

		public Cash GetBuildingIncome(int buildingID, int level)
		{
			int worldID = CachedPlayerData.CachedWorldID;
			int buildingIndex = buildingID % 10;
			BuildingLevelInfo buildingLevelInfo;

			if (level < DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Count)
			{
				buildingLevelInfo = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo[level];
			}
			else
			{
				buildingLevelInfo = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings[buildingIndex].EconomyInfo.Last();
			}

			return buildingLevelInfo.Income;
		}
		
		public int GetBuildingAvailableUpgradesCount(int buildingID)
		{
			int count = 0;
			
			int currentLevel = CachedPlayerData.GetBuildingLevel(buildingID);
			var currentCash = IdleCoreManager.UIReader.GetCurrentCash();
			
			// Counts consecutive single-level purchases while the remaining cash stays above zero.
			// Cash 250 with costs 100, 120 and then 140 gives 2, and a purchase that would leave
			// exactly 0 is not counted.
			while (currentCash.Coins > 0)
			{
				var cost = GetBuildingUpgradeCost(buildingID, currentLevel, 1);
				if (currentCash.Coins - cost.Coins > 0)
				{
					count++;
					currentCash.Coins -= cost.Coins;
					currentLevel++;
				}
				else
				{
					break;
				}
			}
			
			return count;
		}

	}
}
