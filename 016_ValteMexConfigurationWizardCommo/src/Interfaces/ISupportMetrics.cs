namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    /// <summary>
    /// Describes ability to install metrics and track events
    /// </summary>
    public interface ISupportMetrics
    {
        /// <summary>
        /// Metric monitor used to install metrics and track events.
        /// </summary>
        CwMetricMonitor Monitor { get; }
    }
}
