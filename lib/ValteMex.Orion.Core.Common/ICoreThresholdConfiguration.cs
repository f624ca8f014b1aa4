namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Macros, baseline formulas and histogram size used by threshold calculation.
    /// </summary>
    public interface ICoreThresholdConfiguration
    {
        string UseBaselineCalculationMacro { get; }
        string UseBaselineWarningCalculationMacro { get; }
        string UseBaselineCriticalCalculationMacro { get; }
        string WarningFormulaForGreater { get; }
        string WarningFormulaForLess { get; }
        string CriticalFormulaForGreater { get; }
        string CriticalFormulaForLess { get; }
        int HistogramChartIntervalsCount { get; }
    }
}
