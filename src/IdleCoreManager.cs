/*
 * Scene entry point that builds the game core once in Awake, refreshes the UI in Start and drives
 * the core's clock every frame. Its static accessors give other scripts the core's interfaces.
 */
using SpaceClicker_Core;
using UnityEngine;

public class IdleCoreManager : MonoBehaviour
{
    public static UIReader UIReader => core.GetUIReader();
    public static UIWriter UIWriter => core.GetUIWriter();
    public static UIDebug UIDebug => core.GetUIDebug();

    private static ClockTriggerCore clockTriggerCore => core.GetClockTriggerCore();

    /// <summary>
    /// Every static accessor above reads this field, so they throw NullReferenceException if used
    /// before Awake sets it.
    /// </summary>
    static private CoreBuilder core;
    private void Awake()
    {
        core = new CoreBuilder(new CoreEventsUnityImpl());
        CoreEventsUnityImpl.OnCoreBuildingEndAction();
    }

    private void Start()
    {
        CAHelper.TryReportOneTimeEvent(SelbeDor.Onboarding.Milestones.GameStarted.LogEvent, "GameStarted");
        CoreEventsUnityImpl.OnUIRefreshAction();
    }

    private void Update()
    {
        clockTriggerCore.TriggerCore();
    }
}
