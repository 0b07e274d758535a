/*
 * Wires the core services together once, in its constructor, and hands out interface views of
 * them. One CurrentCycleProgress instance is passed for several reader and writer parameters, so
 * all services share the same progress state.
 */
namespace SpaceClicker_Core
{
    public class CoreBuilder
    {
        private BuildingsEconomyReaderImpl buildingsEconomyReaderImpl;
        private Clock clock;
        private CurrentCycleProgress currentCycleProgress;
        private IncomeCalculator incomeCalculator;
        private UIReaderImpl uiReaderImpl;
        private UIWriterImpl uiWriterImpl;
        private EconomyDefinitionsImpl economyDefinitionsImpl;
        private UpgradesManager upgradesManager;
        private UIDebugImpl uiDebugImpl;

        public CoreBuilder(CoreEvents coreEventsAccessor)
        {
            // Construction order matters: each service takes instances made on earlier lines, so
            // the definitions and progress come first, and the clock needs the income calculator.
            this.economyDefinitionsImpl = new EconomyDefinitionsImpl();
            this.currentCycleProgress = new CurrentCycleProgress();
            this.uiDebugImpl = new UIDebugImpl(currentCycleProgress);
            this.upgradesManager = new UpgradesManager(currentCycleProgress, currentCycleProgress, economyDefinitionsImpl, currentCycleProgress);
            this.buildingsEconomyReaderImpl = new BuildingsEconomyReaderImpl(currentCycleProgress, economyDefinitionsImpl, upgradesManager);
            this.incomeCalculator = new IncomeCalculator(currentCycleProgress, buildingsEconomyReaderImpl);
            this.uiReaderImpl = new UIReaderImpl(currentCycleProgress, buildingsEconomyReaderImpl, upgradesManager);
            // The clock drives income through the calculator, which it receives as its time
            // invoker.
            this.clock = new Clock(incomeCalculator);
            this.uiWriterImpl = new UIWriterImpl(currentCycleProgress, currentCycleProgress, buildingsEconomyReaderImpl, coreEventsAccessor);
        }

        public ClockTriggerCore GetClockTriggerCore()
        {
            return clock;
        }

        public UIReader GetUIReader()
        {
            return uiReaderImpl;
        }

        public UIWriter GetUIWriter()
        {
            return uiWriterImpl;
        }

        public UIDebug GetUIDebug()
        {
            return uiDebugImpl;
        }

        //to test only contract
        public Clock_TestOnly GetClock_TestOnly()
        {
            // Returns the same clock as GetClockTriggerCore, seen through its test contract.
            return clock;
        }

    }
}
