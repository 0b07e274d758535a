/*
 * Returns the next upgrades that are not yet unlocked.
 */
using System.Collections.Generic;

namespace SpaceClicker_Core
{
    public interface UpgradesReader
    {
        List<Upgrade> GetNextNotUnlockedUpgrades();
    }
}
