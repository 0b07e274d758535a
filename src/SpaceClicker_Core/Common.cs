/*
 * Holds the CashType enum, whose only kind is Coins.
 */
namespace SpaceClicker_Core
{
    public class Common
    {
        public enum CashType
        {
            Coins
        }
    }
}
