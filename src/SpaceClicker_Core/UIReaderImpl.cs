/*
 * Read-only facade for the UI. It forwards each query to the cycle-progress reader, the buildings
 * economy reader or the upgrades reader, adding only small derivations. These are boost queries by
 * enum index, the affordable upgrade count for the current world's first building, and a
 * building's total upgrade bonus in percent.
 */
using System.Collections.Generic;
using SpaceClicker_Core;

namespace SpaceClicker_Core
{
	internal class UIReaderImpl : UIReader
	{
		private CurrentCycleProgressReader currentCycleProgressReader;
		private BuildingsEconomyReader buildingsEconomyReader;
		private UpgradesReader upgradesReader;

		public UIReaderImpl(CurrentCycleProgressReader currentCycleProgressReader,
			BuildingsEconomyReader buildingsEconomyReader, UpgradesReader upgradesReader)
		{
			this.currentCycleProgressReader = currentCycleProgressReader;
			this.buildingsEconomyReader = buildingsEconomyReader;
			this.upgradesReader = upgradesReader;
		}

		public Cash GetCurrentCash()
		{
			return currentCycleProgressReader.GetCurrentCash();
		}

		/// <summary>
		/// withTemporaryBoosts defaults to true, so the UI sees boosted totals unless it asks
		/// otherwise.
		/// </summary>
		public Cash GetTotalIncomes(bool withTemporaryBoosts = true)
		{
			return buildingsEconomyReader.GetTotalIncomes(withTemporaryBoosts);
		}

		public int GetBuildingLevel(int buildingID)
		{
			return currentCycleProgressReader.GetBuildingLevel(buildingID);
		}

		public Cash GetBuildingUpgradeCost(int buildingID, int count = 1)
		{
			return buildingsEconomyReader.GetBuildingUpgradeCost(buildingID, count);
		}

		public Cash GetBuildingIncome(int buildingID)
		{
			// Always requests the boosted income figure for display.
			return buildingsEconomyReader.GetBuildingIncome(buildingID, true);
		}

		public double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel)
		{
			return buildingsEconomyReader.GetBuildingIncomeNormalizedProgress(buildingID, buildingLevel);
		}

		public double GetBuildingIncomeTime(int buildingID, int buildingLevel)
		{
			return buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingID, buildingLevel);
		}

		public Cash GetCurrentSessionIncome()
		{
			return currentCycleProgressReader.GetCurrentSessionIncome();
		}

		public double GetCurrentEngineersCount()
		{
			return currentCycleProgressReader.GetCurrentEngineersCount();
		}

		public int GetCurrentWorldID()
		{
			return currentCycleProgressReader.GetCurrentWorldID();
		}

		public double GetEngineersCountAfterReset()
		{
			return currentCycleProgressReader.GetEngineersCountAfterReset();
		}

		public int GetCurrentPremiumCash()
		{
			return currentCycleProgressReader.GetCurrentPremiumCash();
		}
		
		public List<Upgrade> GetNextNotUnlockedUpgrades()
		{
			return upgradesReader.GetNextNotUnlockedUpgrades();
		}

		public bool IsFortuneWheelBonusAvtive()
		{
			// The boost type is cast to its index in the stored boost list, which Init created
			// with matching IDs.
			return currentCycleProgressReader.IsTemporaryBonusActive((int)TemporaryBoostType.FortuneWheelBoost);
		}

		public double GetFortuneWheelBonusTimeleft()
		{
			return currentCycleProgressReader.GetTemporaryBonusTimeLeft((int)TemporaryBoostType.FortuneWheelBoost);
		}

		public double GetSpeedUpBonusTimeLeft()
		{
			return currentCycleProgressReader.GetTemporaryBonusTimeLeft((int)TemporaryBoostType.SpeedUpBoost);
		}

		public int GetPocketBoosterLevel()
		{
			return currentCycleProgressReader.GetPocketBoosterLevel();
		}

		public int GetWorldFirstBuildingAvailableUpgradesCount()
		{
			var currentWorldID = GetCurrentWorldID();
			// World 0 always reports 1. Any other world asks about its first building, ID worldID
			// × 10, for example building 20 for world 2.
			if (currentWorldID == 0)
			{
				return 1;
			}
			
			return buildingsEconomyReader.GetBuildingAvailableUpgradesCount(currentWorldID * 10);
		}

		public string GetCurrentBuildingsLevelInformation()
		{
			return currentCycleProgressReader.GetCurrentBuildingsLevelInformation();
		}

		public int GetBuildingUpgradeBonus(int buildingID)
		{
			int bonusPercents = 0;
			
			// The bonus is the building upgrade level plus the cash upgrade level, each times
			// UpgradeMultiplier × 100 and truncated to int. Levels 3 and 2 with a multiplier of
			// 0.1 give 30 + 20 = 50.
			bonusPercents +=
				(int)(currentCycleProgressReader.GetUpgradeLevel(buildingID, UpgradeType.BuildingIncomeUpgrade) *
				      DBs.CommonSettings.UpgradeMultiplier * 100.0);
			// The cash-income level ignores buildingID and reads the last upgrade entry, so this
			// term is the same for every building.
			bonusPercents +=
				(int)(currentCycleProgressReader.GetUpgradeLevel(buildingID, UpgradeType.CashIncomeUpgrade) *
				      DBs.CommonSettings.UpgradeMultiplier * 100.0);
			
			return bonusPercents;
		}

		public int GetResetNumber()
		{
			return currentCycleProgressReader.GetResetNumber();
		}

		public bool WasSecondWorldSeen()
		{
			return currentCycleProgressReader.WasSecondWorldSeen();
		}
	}
}
