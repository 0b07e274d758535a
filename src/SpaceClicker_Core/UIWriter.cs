/*
 * Player actions the UI sends to the core: buildings, upgrades, next world, and reset, optionally
 * with the video bonus. Further actions claim bonuses, buy premium products and take the gems
 * stack.
 */
namespace SpaceClicker_Core
{
    public interface UIWriter
    {
        void TryUpgradeBuilding(int buildingID, int count = 1);
        void TryBuyUpgrade(Upgrade upgrade);
        void TryGoToNextWorld();
        void TryResetWorld(bool videoBonus = false);
        void ClaimDoubleUpVideoBonus(double income);
        void ClaimSpeedUpBonus();
        void ClaimFortuneWheelBonus();
        void TryBuyPremiumProduct(PremiumShopProduct type);
        void ClaimGemsStackProduct();
    }
}
