/*
 * Upgrade management contract; it declares no members.
 */
namespace SpaceClicker_Core
{
    public interface UpgradesManagement
    {
    }
}
