/*
 * Test hook that triggers the core for a given time.
 */
using System;

namespace SpaceClicker_Core
{
    public interface Clock_TestOnly
    {
        void TriggerCore_TestOnly(DateTime time);
    }
}
