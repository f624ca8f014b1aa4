/*
 * Values for the optional unit argument of IAwsMetricsClient.GetMetricStatistics.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public enum AwsStandardUnits
    {
        Seconds,
        Count,
        Percent,
        Bytes
    }
}
