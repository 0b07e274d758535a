/*
 * Hands the current time to CalculationChooser.
 */
using System;

namespace SpaceClicker_Core
{
    public interface IncomeCalculatorTimeInvoker
    {
        void CalculationChooser(DateTime currentTime);
    }
}
