/*
 * Contract with a single TriggerCore call.
 */
namespace SpaceClicker_Core
{
    public interface ClockTriggerCore
    {
        void TriggerCore();
    }
}
