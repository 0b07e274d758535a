/*
 * Upgrade writing contract; it declares no members.
 */
namespace SpaceClicker_Core
{
    public interface UpgradesWriter
    {
    }
}
