/*
 * Keeps the player's progress for the current cycle by reading and writing straight through to the
 * CloudData facade, so every getter returns live stored state. That state covers cash, session
 * income, engineers, premium cash, building levels and income progress, upgrade levels and
 * temporary boosts. The constructor pads the stored lists to the configured sizes, and later code
 * indexes them directly by building ID, upgrade target or boost ID, relying on that layout. World
 * reset and world change rebuild the upgrade list in the same order: one building-income entry per
 * building, then a single cash-income entry last. Premium purchases deduct gems and then dispatch
 * to a handler for each product.
 */
using System;
using System.Linq;

namespace SpaceClicker_Core
{
	public class CurrentCycleProgress : CurrentCycleProgressReader, CurrentCycleProgressWriter, CashIncomeManagement, UpgradesManagement, CurrentCycleProgressDebug
	{
		/// <summary>
		/// The field initializer runs before the constructor body, so Init already sees the cloud
		/// data.
		/// </summary>
		private PlayerDataFacade playerProgressData = StoredData.CloudData;

		public CurrentCycleProgress()
		{
			Init();
		}

		private void Init()
		{
			PlayerDataList<BuildingProgressData> buildingsProgressData = playerProgressData.BuildingsProgressData;
			PlayerDataList<TemporaryBoostData> storedTemporaryBoostsData = playerProgressData.CommonVariables.TemporaryBoostsData;
			PlayerDataList<UpgradeProgressData> upgradesProgressData = playerProgressData.UpgradesProgressData;

			// When the stored count differs from BuildingsAmount, one entry per building is
			// appended with IDs 0 to BuildingsAmount-1, so list position i carries building i; the
			// indexed accessors below depend on this.
			if (buildingsProgressData.Count != DBs.CommonSettings.BuildingsAmount)
			{
				for (int i = 0; i < DBs.CommonSettings.BuildingsAmount; i++)
				{
					var buildingProgressData = new BuildingProgressData();
					buildingsProgressData.Add(buildingProgressData);
					buildingProgressData.ID = i;
				}
			}

			if (storedTemporaryBoostsData.Count != DBs.CommonSettings.TemporaryBoostsMultipliers.Count)
			{
				for (int i = 0; i < DBs.CommonSettings.TemporaryBoostsMultipliers.Count; i++)
				{
					// Each boost entry gets its index as ID, so TemporaryBoostType values cast to
					// int address this list.
					storedTemporaryBoostsData.Add(new TemporaryBoostData(i));
				}
			}

			// The list holds BuildingsAmount+1 entries: positions 0 to BuildingsAmount-1 are
			// building-income upgrades targeting the building with that index, and the final
			// position is the single cash-income upgrade with target 0. GetUpgradeLevel reads by
			// this layout.
			if (upgradesProgressData.Count != DBs.CommonSettings.BuildingsAmount + 1)
			{
				for (int i = 0; i < DBs.CommonSettings.BuildingsAmount + 1; i++)
				{
					UpgradeProgressData upgradeProgressData = new UpgradeProgressData();
					upgradesProgressData.Add(upgradeProgressData);
					upgradeProgressData.UpgradeLevel = 0;
					if (i < DBs.CommonSettings.BuildingsAmount)
					{
						upgradeProgressData.TargetID = i;
						upgradeProgressData.UpgradeType = UpgradeType.BuildingIncomeUpgrade;
					}
					else
					{
						upgradeProgressData.TargetID = 0;
						upgradeProgressData.UpgradeType = UpgradeType.CashIncomeUpgrade;
					}
				}
			}
		}

		private void ResetCurrentSession()
		{
			// The best session income is recorded before SessionIncome is zeroed below, since
			// after that the value is gone.
			if (playerProgressData.CommonVariables.SessionIncome > playerProgressData.CommonVariables.UserMaxSessionIncome)
			{
				playerProgressData.CommonVariables.UserMaxSessionIncome = playerProgressData.CommonVariables.SessionIncome;
			}

			// Only cash, world, session income, building levels and progress, and upgrades are
			// reset here; engineers, premium cash, pocket booster level, reset number, ever-bought
			// flags and boosts are left untouched.
			playerProgressData.CommonVariables.Cash = DBs.CommonSettings.StartCash;
			playerProgressData.CommonVariables.WorldID = 0;
			playerProgressData.CommonVariables.SessionIncome = 0;
			playerProgressData.UpgradesProgressData.Clear();

			// Indexes the first BuildingsAmount entries, which Init guarantees exist.
			for (int i = 0; i < DBs.CommonSettings.BuildingsAmount; i++)
			{
				playerProgressData.BuildingsProgressData[i].Level = 0;
				playerProgressData.BuildingsProgressData[i].IncomeProgress = 0;
			}

			// After Clear the count is zero, so the whole upgrade list is rebuilt with the same
			// layout as in Init.
			if (playerProgressData.UpgradesProgressData.Count != DBs.CommonSettings.BuildingsAmount + 1)
			{
				for (int i = 0; i < DBs.CommonSettings.BuildingsAmount + 1; i++)
				{
					UpgradeProgressData upgradeProgressData = new UpgradeProgressData();
					playerProgressData.UpgradesProgressData.Add(upgradeProgressData);
					upgradeProgressData.UpgradeLevel = 0;
					if (i < DBs.CommonSettings.BuildingsAmount)
					{
						upgradeProgressData.TargetID = i;
						upgradeProgressData.UpgradeType = UpgradeType.BuildingIncomeUpgrade;
					}
					else
					{
						upgradeProgressData.TargetID = 0;
						upgradeProgressData.UpgradeType = UpgradeType.CashIncomeUpgrade;
					}
				}
			}
		}

		private void ResetUpgradesProgressData()
		{
			// Resets upgrades only; cash, session income and building levels are kept across a
			// world change.
			playerProgressData.UpgradesProgressData.Clear();

			if (playerProgressData.UpgradesProgressData.Count != DBs.CommonSettings.BuildingsAmount + 1)
			{
				for (int i = 0; i < DBs.CommonSettings.BuildingsAmount + 1; i++)
				{
					UpgradeProgressData upgradeProgressData = new UpgradeProgressData();
					playerProgressData.UpgradesProgressData.Add(upgradeProgressData);
					upgradeProgressData.UpgradeLevel = 0;
					if (i < DBs.CommonSettings.BuildingsAmount)
					{
						upgradeProgressData.TargetID = i;
						upgradeProgressData.UpgradeType = UpgradeType.BuildingIncomeUpgrade;
					}
					else
					{
						upgradeProgressData.TargetID = 0;
						upgradeProgressData.UpgradeType = UpgradeType.CashIncomeUpgrade;
					}
				}
			}
		}

		public void AddCurrentCash(Cash value)
		{
			// Negative amounts (spending) lower cash but stay out of session income, while zero or
			// positive amounts go into both. For example, +50 with session income 200 gives 250,
			// but -30 leaves it at 200.
			playerProgressData.CommonVariables.Cash += value.Coins;

			if (value.Coins >= 0)
			{
				var sessionIncome = GetCurrentSessionIncome();

				sessionIncome += value;

				SetCurrentSessionIncome(sessionIncome);
			}
		}

		public Cash GetCurrentCash()
		{
			return playerProgressData.CommonVariables.Cash;
		}

		public void SetCurrentEngineersCount(double count)
		{
			playerProgressData.CommonVariables.Engineers = count;
		}

		public double GetCurrentEngineersCount()
		{
			return playerProgressData.CommonVariables.Engineers;
		}

		public void SetCurrentWorldID(int worldID)
		{
			playerProgressData.CommonVariables.WorldID = worldID;
		}

		public int GetCurrentWorldID()
		{
			return playerProgressData.CommonVariables.WorldID;
		}

		public void AddCurrentPremiumCash(int amount)
		{
			playerProgressData.CommonVariables.PremiumCash += amount;
			// Notifies the shop UI after every change, including the deduction made in
			// TryBuyPremiumProduct.
			ShopVisualManager.OnPremiumCashAmountChanged();
		}

		public int GetCurrentPremiumCash()
		{
			return playerProgressData.CommonVariables.PremiumCash;
		}

		public void SetCurrentSessionIncome(Cash cash)
		{
			playerProgressData.CommonVariables.SessionIncome = cash.Coins;
		}

		public Cash GetCurrentSessionIncome()
		{
			return playerProgressData.CommonVariables.SessionIncome;
		}

		public void SetLastTimeIncomeCalculated(DateTime time)
		{
			playerProgressData.CommonVariables.LastIncomeTime = time;
		}

		public DateTime GetLastTimeIncomeCalculated()
		{
			return playerProgressData.CommonVariables.LastIncomeTime;
		}

		public void SetBuildingLevel(int buildingID, int level)
		{
			playerProgressData.BuildingsProgressData[buildingID].Level = level;
		}

		public void UpgradeBuilding(int buildingID, int count = 1)
		{
			var level = playerProgressData.BuildingsProgressData[buildingID].Level;

			SetBuildingLevel(buildingID, level + count);
		}

		public int GetBuildingLevel(int buildingID)
		{
			return playerProgressData.BuildingsProgressData[buildingID].Level;
		}

		public void SetBuildingIncomeProgress(int buildingID, double value)
		{
			playerProgressData.BuildingsProgressData[buildingID].IncomeProgress = value;
		}

		public double GetBuildingIncomeProgress(int buildingID)
		{
			return playerProgressData.BuildingsProgressData[buildingID].IncomeProgress;
		}

		public double GetEngineersCountAfterReset()
		{
			double engineersCount = 0;

			// For a record or equal session the result is 100 × (SessionIncome / 15^11)^0.1, so a
			// SessionIncome of exactly 15^11 gives 100. Otherwise the divisor is 15^13 and the
			// exponent is 0.09, so 15^13 gives 100. Zero income yields 0.
			if (playerProgressData.CommonVariables.SessionIncome >= playerProgressData.CommonVariables
				.UserMaxSessionIncome)
			{
				engineersCount = 100 * Math.Pow((playerProgressData.CommonVariables.SessionIncome / Math.Pow(15, 11)), 0.1d);
			}
			else
			{
				engineersCount = 100 * Math.Pow((playerProgressData.CommonVariables.SessionIncome / Math.Pow(15, 13)),
					0.09d);
			}

			// Rounds down to whole engineers, so 100.9 becomes 100.
			engineersCount = Math.Floor(engineersCount);

			return engineersCount;
		}

		public void SetUpgradeLevel(Upgrade upgrade)
		{
			// Matches on both target ID and type, so the cash-income entry (target 0) is not
			// confused with building 0's upgrade. Each call raises the stored level by exactly
			// one, whatever level the Upgrade itself holds.
			var upgradeProgressData = playerProgressData.UpgradesProgressData.FirstOrDefault(x =>
				x.TargetID == upgrade.TargetID && x.UpgradeType == upgrade.Type);
			upgradeProgressData.UpgradeLevel++;
		}

		public int GetUpgradeLevel(int targetID, UpgradeType upgradeType)
		{
			// A building upgrade is read at the list position equal to targetID. Any other type
			// reads the last entry, which under Init's layout is the cash-income upgrade.
			if (upgradeType == UpgradeType.BuildingIncomeUpgrade)
			{
				return playerProgressData.UpgradesProgressData[targetID].UpgradeLevel;
			}

			return playerProgressData.UpgradesProgressData.Last().UpgradeLevel;
		}

		public PlayerDataList<UpgradeProgressData> GetUpgradesProgressData()
		{
			return playerProgressData.UpgradesProgressData;
		}

		public void OnWorldReset()
		{
			ResetCurrentSession();
		}

		public void OnWorldChanged()
		{
			ResetUpgradesProgressData();
		}

		public int GetCurrentBuildingsCount()
		{
			// Counts every building in the list with a level above zero, across all worlds and not
			// only the current one.
			return playerProgressData.BuildingsProgressData.Where(x => x.Level > 0).Count();
		}

		public bool IsTemporaryBonusActive(int bonusID)
		{
			return playerProgressData.CommonVariables.TemporaryBoostsData[bonusID].IsActive;
		}

		public void SetTemporaryBonusActive(int bonusID, bool state)
		{
			playerProgressData.CommonVariables.TemporaryBoostsData[bonusID].IsActive = state;
			// Deactivating also zeroes the remaining time, so a later activation starts from the
			// configured duration.
			if (state == false)
			{
				playerProgressData.CommonVariables.TemporaryBoostsData[bonusID].TimeLeft = 0;
			}
		}

		public void SetTemporaryBonusTimeLeft(int bonusID, double timeLeft)
		{
			playerProgressData.CommonVariables.TemporaryBoostsData[bonusID].TimeLeft = timeLeft;
		}

		public double GetTemporaryBonusTimeLeft(int bonusID)
		{
			return playerProgressData.CommonVariables.TemporaryBoostsData[bonusID].TimeLeft;
		}

		public void ActivateTemporaryBoost(TemporaryBoostType type)
		{
			double timeToWork = 0;

			// Any type other than WheelMultiplier gets the speed-up duration. Activating a boost
			// that is already running replaces its remaining time rather than adding to it.
			if (type == TemporaryBoostType.WheelMultiplier)
			{
				timeToWork = DBs.CommonSettings.FortuneWheelBonusTime;
			}
			else
			{
				timeToWork = DBs.CommonSettings.SpeedUpBonusTime;
			}

			SetTemporaryBonusActive((int)type, true);
			SetTemporaryBonusTimeLeft((int)type, timeToWork);
		}

		public void TryBuyPremiumProduct(PremiumShopProduct type)
		{
			int cost = RV.RV.PremiumProductCost(type);
			// The pocket booster price doubles for each level owned: a base cost of 10 at level 3
			// becomes 80.
			if (type == PremiumShopProduct.PocketBooster)
				cost *= (int)Math.Pow(2, GetPocketBoosterLevel());

			// With too little premium cash nothing is deducted or granted, and the caller gets no
			// result to tell the cases apart.
			if (playerProgressData.CommonVariables.PremiumCash >= cost)
			{
				AddCurrentPremiumCash(-cost);
				OnPremiumProductBought(type);
			}
		}

		private void OnPremiumProductBought(PremiumShopProduct type)
		{
			switch (type)
			{
				case PremiumShopProduct.PocketBooster:
					OnPocketBoosterBought();
					break;
				case PremiumShopProduct.ExtraEngineers:
					OnExtraEngineersBought();
					break;
				case PremiumShopProduct.TimeSkipper:
					OnTimeSkipperBought();
					break;
			}
		}

		private void OnTimeSkipperBought()
		{
			IncomeCalculator.OnTimeSkipperBought();
		}

		private void OnExtraEngineersBought()
		{
			// Grants the amount a reset would yield right now, computed from the current session
			// income, without resetting anything.
			playerProgressData.CommonVariables.Engineers += GetEngineersCountAfterReset();
		}

		private void OnPocketBoosterBought()
		{
			playerProgressData.CommonVariables.PocketBoosterLevel++;
			// The booster level changes total income, so income listeners are told to recompute.
			CoreEventsUnityImpl.OnTotalIncomesChangedAction();
			ShopPremiumVisualItem.OnPocketBoosterBought();
		}

		public int GetPocketBoosterLevel()
		{
			return playerProgressData.CommonVariables.PocketBoosterLevel;
		}

		public string GetCurrentBuildingsLevelInformation()
		{
			var worldID = GetCurrentWorldID();
			// Each world owns ten consecutive building IDs. World 1 selects IDs 10 to 19 and
			// produces text such as "10_3,11_0," with a trailing comma, or an empty string if
			// nothing matches.
			var buildings = playerProgressData.BuildingsProgressData.Where(x => x.ID >= worldID * 10 && x.ID < worldID * 10 + 10);
			string data = string.Empty;
			foreach (var item in buildings)
			{
				data += $"{item.ID}_{item.Level},";
			}

			return data;
		}

		public int GetResetNumber()
		{
			return playerProgressData.CommonVariables.ResetNumber;
		}

		public void SetResetNumber(int resetNumber)
		{
			playerProgressData.CommonVariables.ResetNumber = resetNumber;
		}

		public bool WasSecondWorldSeen()
		{
			return playerProgressData.CommonVariables.WasSecondWorldSeen;
		}

		public void SetSecondWorldSeen()
		{
			playerProgressData.CommonVariables.WasSecondWorldSeen = true;
		}

		public bool WasBuildingEverBought(int buildingID)
		{
			return playerProgressData.BuildingsProgressData[buildingID].WasEverBought;
		}

		public void SetBuildingEverBought(int buildingID, bool wasEverBought)
		{
			playerProgressData.BuildingsProgressData[buildingID].WasEverBought = wasEverBought;
		}

		public void AddGemsStackReward()
		{
			playerProgressData.CommonVariables.PremiumCash += RV.RV.GemsStackPremiumCashAmountToAdd;
		}
	}
}
