/*
 * Statistic kinds a caller can request from IAwsMetricsClient.GetMetricStatistics.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public enum AwsMetricStatistics
    {
        Maximum,
        Average,
        Minimum,
        SampleCount,
        Sum
    }
}
