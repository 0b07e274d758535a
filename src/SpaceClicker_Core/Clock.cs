/*
 * Runs an income calculation by handing the current UTC time to the income calculator's
 * CalculationChooser; Start and TriggerCore do the same, and the test-only methods take the time
 * as a parameter so tests can choose it.
 */
using System;
using UnityEngine;

namespace SpaceClicker_Core
{
    //just a clock that triggers 'Trigger()' method in speciefi time interval
    //that method core functionality is implemeted without using any timers in 'TriggerCore()' method.
    internal class Clock : ClockTriggerCore, Clock_TestOnly
    {
        private IncomeCalculatorTimeInvoker incomeCalculatorTimeInvoker;

        public Clock(IncomeCalculatorTimeInvoker incomeCalculatorTimeInvoker)
        {
            this.incomeCalculatorTimeInvoker = incomeCalculatorTimeInvoker;
        }

        public void Start()
        {
            TriggerCore();
        }

        public void TriggerCore()
        {
            incomeCalculatorTimeInvoker.CalculationChooser(GetTimeNow());
        }

        private DateTime GetTimeNow()
        {
            // UTC keeps the time independent of the device's time zone.
            return DateTime.UtcNow;
        }

        public void Start_TestOnly(DateTime time)
        {
            TriggerCore_TestOnly(time);
        }

        public void TriggerCore_TestOnly(DateTime time)
        {
            incomeCalculatorTimeInvoker.CalculationChooser(time);
        }
    }
}
