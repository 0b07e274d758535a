/*
 * Advances the economy from the last stored timestamp to the current one. A gap under a second
 * runs the live tick, which counts down boosts and pays each building for its completed production
 * cycles. A longer gap is treated as a return to the app and paid at total income times the
 * elapsed seconds, with extra seconds for the time boosts overlapped. The live path stamps the new
 * time only when more than 0.02 s have passed, while the offline path always stamps it. Time-skip
 * purchases arrive through static actions and are applied once, on the next live payout.
 */
using System;
using SpaceClicker_Core;

namespace SpaceClicker_Core
{
	internal class IncomeCalculator : IncomeCalculatorTimeInvoker
	{
		private CashIncomeManagement cashIncomeManagement;
		private BuildingsEconomyReader buildingsEconomyReader;

		private bool wasTimeSkipperBought = false;

		private bool wasClockAcceleratorBought = false;


		public IncomeCalculator(CashIncomeManagement cashIncomeManagement, BuildingsEconomyReader buildingsEconomyReader)
		{
			this.cashIncomeManagement = cashIncomeManagement;
			this.buildingsEconomyReader = buildingsEconomyReader;
			
			IncomeCalculator.OnTimeSkipperBought += OnTimeSkipperBoughtAction;
			IncomeCalculator.OnClockAcceleratorBought += OnClockAcceleratorBoughtAction;
		}

		public void CalculationChooser(DateTime currentTime)
		{
			double timePassed = (currentTime - cashIncomeManagement.GetLastTimeIncomeCalculated()).TotalSeconds;

			// Anything under 1 second is a normal frame. A gap of 1 second or more, for example
			// after a resume, goes offline and raises the comeback flag so a popup can follow.
			if (timePassed < 1f)
			{
				InvokeCalculation(timePassed, currentTime);
			}
			else
			{
				DeviceData.ApplicationComeback = true;
				InvokeOfflineCalculation(timePassed, currentTime);
			}
		}

		~IncomeCalculator()
		{
			IncomeCalculator.OnTimeSkipperBought -= OnTimeSkipperBoughtAction;
		}
		
		private void OnTimeSkipperBoughtAction()
		{
			wasTimeSkipperBought = true;
		}

		private void OnClockAcceleratorBoughtAction()
		{
			wasClockAcceleratorBought = true;
		}
		
		private void InvokeCalculation(double secondsBetweenCalucaltions, DateTime currentTime)
		{
			for (int i = 0; i < DBs.CommonSettings.TemporaryBoostsMultipliers.Count; i++)
			{
				if (cashIncomeManagement.IsTemporaryBonusActive(i))
				{
					// A boost whose remaining time would reach zero or below this tick is switched
					// off, and income listeners are told because total income drops.
					if (cashIncomeManagement.GetTemporaryBonusTimeLeft(i) - secondsBetweenCalucaltions <= 0)
					{
						cashIncomeManagement.SetTemporaryBonusActive(i, false);
						cashIncomeManagement.SetTemporaryBonusTimeLeft(i, 0);
						CoreEventsUnityImpl.OnTotalIncomesChangedAction();
					}
					else
					{
						cashIncomeManagement.SetTemporaryBonusTimeLeft(i,
							cashIncomeManagement.GetTemporaryBonusTimeLeft(i) - secondsBetweenCalucaltions);
					}
				}
				
				if (DeviceData.SkipTime > 0)
				{
					cashIncomeManagement.SetTemporaryBonusTimeLeft(i, cashIncomeManagement.GetTemporaryBonusTimeLeft(i) - DeviceData.SkipTime);
				}
			}
			
			int worldID = CachedPlayerData.CachedWorldID;

			// Short gaps skip the payout and leave the last-calculated time untouched, so the
			// elapsed time carries into the next tick instead of being lost.
			if (secondsBetweenCalucaltions > 0.02f)
			{
				var buildings = DBs.BuildingsEconomyDB(worldID, 1, false).Buildings;

				for (int i = 0; i < buildings.Count; i++)
				{
					var incomeProgress = cashIncomeManagement.GetBuildingIncomeProgress(buildings[i].BuildingID);
					incomeProgress += secondsBetweenCalucaltions;
					if (wasTimeSkipperBought)
					{
						// One-off skips are added to every building's progress and cleared after
						// the loop, so each purchase applies only once.
						incomeProgress += TimeSpan.FromDays(RV.RV.TimeSkipperDaysToSkip).TotalSeconds;
					}
					if (wasClockAcceleratorBought)
					{
						incomeProgress += TimeSpan.FromMinutes(RV.RV.ClockAcceleratorMinutesToSkip).TotalSeconds;
					}
					incomeProgress += DeviceData.SkipTime;

					double requiredTime = buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildings[i].BuildingID,
						CachedPlayerData.GetBuildingLevel(buildings[i].BuildingID));

					// Whole completed cycles are paid and the remainder is carried over: 2.5 s of
					// progress with 1 s required pays 2 × income and keeps 0.5 s.
					long whole = (long)Math.Floor(incomeProgress / requiredTime);
					double part = incomeProgress % requiredTime;

					if (whole > 0)
					{
						cashIncomeManagement.SetBuildingIncomeProgress(buildings[i].BuildingID, part);
						Cash cashFromIncome = buildingsEconomyReader.GetBuildingIncome(buildings[i].BuildingID, true) * whole;
						cashIncomeManagement.AddCurrentCash(cashFromIncome);
					}
					else
					{
						cashIncomeManagement.SetBuildingIncomeProgress(buildings[i].BuildingID, incomeProgress);
					}
				}

				wasTimeSkipperBought = false;
				wasClockAcceleratorBought = false;
				DeviceData.SkipTime = 0;
				cashIncomeManagement.SetLastTimeIncomeCalculated(currentTime);
			}
			else
			{
				Console.WriteLine("secondsBetweenCalucaltions <= 0.02");
			}
		}

		private void InvokeOfflineCalculation(double secondsBetweenCalucaltions, DateTime currentTime)
		{
			DateTime lastCalculationTime = cashIncomeManagement.GetLastTimeIncomeCalculated();
			double timePassed = (currentTime - lastCalculationTime).TotalSeconds;
			timePassed = Math.Round(timePassed);

			double secondsToScore = 0;
			
			for (int i = 0; i < DBs.CommonSettings.TemporaryBoostsMultipliers.Count; i++)
			{
				if (cashIncomeManagement.IsTemporaryBonusActive(i))
				{
					double timeLeft = cashIncomeManagement.GetTemporaryBonusTimeLeft(i);
					double multiplier = DBs.CommonSettings.TemporaryBoostsMultipliers[i];

					// Each active boost adds its overlap × (multiplier − 1) extra seconds, so a ×2
					// boost with 30 s left over a 100 s absence scores 130 s in total.
					if (timeLeft <= timePassed)
					{
						secondsToScore += timeLeft * (multiplier - 1);
						cashIncomeManagement.SetTemporaryBonusActive(i, false);
						cashIncomeManagement.SetTemporaryBonusTimeLeft(i, 0);
						
					}
					else
					{
						secondsToScore += timePassed * (multiplier - 1);
						cashIncomeManagement.SetTemporaryBonusTimeLeft(i, timeLeft - timePassed);
					}
				}
			}

			secondsToScore += timePassed;

			// Uses unboosted total income here, since boost time is already counted in
			// secondsToScore.
			double totalIncomes = buildingsEconomyReader.GetTotalIncomes(false).Coins;

			Cash addedCash = totalIncomes * secondsToScore;
			
			cashIncomeManagement.AddCurrentCash(addedCash);

			cashIncomeManagement.SetLastTimeIncomeCalculated(currentTime);

			// The popup appears only for a comeback that earned something, and the flag is cleared
			// either way.
			if (DeviceData.ApplicationComeback)
			{
				if (addedCash.Coins > 0)
				{
					CoreEventsUnityImpl.OnComebackPopUpDisplayedAction(addedCash.Coins, timePassed);
				}

				DeviceData.ApplicationComeback = false;
			}
		}
		
		/// <summary>
		/// Empty default delegates let purchases invoke these without a null check, even when no
		/// calculator has subscribed.
		/// </summary>
		public static Action OnTimeSkipperBought = () => {};
		
		public static Action OnClockAcceleratorBought = () => {};
	}
}
