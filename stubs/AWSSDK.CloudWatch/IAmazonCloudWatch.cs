// Stands in for Amazon.CloudWatch.IAmazonCloudWatch of AWSSDK.CloudWatch (not served): the one operation called.
using System;
using Amazon.CloudWatch.Model;

namespace Amazon.CloudWatch
{
    public interface IAmazonCloudWatch : IDisposable
    {
        GetMetricStatisticsResponse GetMetricStatistics(GetMetricStatisticsRequest request);
    }
}
