/*
 * Callbacks for upgrade and building purchases, building upgrades and income changes.
 */
namespace SpaceClicker_Core
{
    public interface CoreEvents
    {
        void OnUpgradeBought();
        void OnBuildingBought(int buildingID);
        void OnBuildingUpgraded(int buildingID);
        void OnTotalIncomesChanged();
    }
}
