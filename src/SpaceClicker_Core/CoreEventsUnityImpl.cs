/*
 * Connects the CoreEvents interface to static Action fields: each interface method only calls the
 * matching static delegate. Every field starts as an empty lambda, so calling it with no handlers
 * added does nothing instead of throwing. Because the fields are static and public, every instance
 * shares the same handlers, and other code can call the fields directly. If a field is ever set to
 * null, calling it throws NullReferenceException.
 */
using System;

namespace SpaceClicker_Core
{
    public class CoreEventsUnityImpl : CoreEvents
    {
        //Game events
        public static Action OnUpgradeBoughtAction = () => { };
        public static Action<int> OnBuildingBoughtAction = (a) => { };
        public static Action OnUIRefreshAction = () => { };
        public static Action<int> OnWorldChangedAction = (a) => { };
        public static Action OnCoreBuildingEndAction = () => { };
        public static Action<int> OnBuildingUpgradedAction = (a) => { };
        public static Action OnTotalIncomesChangedAction = () => { };
        /// <summary>
        /// Receives the income and time values passed to OnComebackPopUpDisplayed, in that order.
        /// </summary>
        public static Action<double, double> OnComebackPopUpDisplayedAction = (a, b) => { };
        public static Action<int> OnWorldResetButtonClickedAction = (a) => { };
        public static Action OnWorldResetAction = () => { };
        public static Action<IdleSpaceUI.BookmarkType> OnWelcomePopUpBeginButtonClickedAction = (a) => { };
        /// <summary>
        /// Receives the current time passed to OnOfflineCalculation.
        /// </summary>
        public static Action<DateTime> OnOfflineCalculationAction = (a) => { };
        public static Action OnMultiBuyMultiplierChangedAction = () => { };


        /// <summary>
        /// Each method below only calls the static delegate of the same name, so every handler
        /// added to that field runs.
        /// </summary>
        public void OnUpgradeBought()
        {
            OnUpgradeBoughtAction();
        }

        public void OnBuildingBought(int buildingID)
        {
            OnBuildingBoughtAction(buildingID);
        }

        public void OnUIRefreshed()
        {
            OnUIRefreshAction();
        }

        public void OnWorldChanged(int worldID)
        {
            OnWorldChangedAction(worldID);
        }

        public void OnCoreBuildingEnd()
        {
            OnCoreBuildingEndAction();
        }

        public void OnBuildingUpgraded(int buildingID)
        {
            OnBuildingUpgradedAction(buildingID);
        }

        public void OnTotalIncomesChanged()
        {
            OnTotalIncomesChangedAction();
        }

        public void OnComebackPopUpDisplayed(double income, double time)
        {
            OnComebackPopUpDisplayedAction(income, time);
        }

        public void OnWorldResetButtonClicked(int worldID)
        {
            OnWorldResetButtonClickedAction(worldID);
        }

        public void OnWorldReset()
        {
            OnWorldResetAction();
        }

        public void OnWelcomePopUpBeginButtonClicked(IdleSpaceUI.BookmarkType type)
        {
            OnWelcomePopUpBeginButtonClickedAction(type);
        }

        public void OnOfflineCalculation(DateTime currentTime)
        {
            OnOfflineCalculationAction(currentTime);
        }

        public void OnMultiBuyMultiplierChanged()
        {
            OnMultiBuyMultiplierChangedAction();
        }
    }
}
