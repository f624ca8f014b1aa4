/*
 * Creates the wrapper clients for metrics, virtual machines, volumes, volume status and auto
 * scaling, each bound to one set of settings and one region.
 */
using System;
using System.Collections.Generic;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAmazonClientFactory
    {
        /// <summary>
        /// End time and aggregation period are supplied here rather than per request, so each
        /// metrics client keeps one window end and one period for all its calls.
        /// </summary>
        IAwsMetricsClient CreateAwsMetricsClient(AwsClientSettings awsClientSettings, AwsRegion region,
            DateTime endTime, TimeSpan aggregationPeriod);
        IAwsVirtualMachinesClient CreateAwsVirtualMachinesClient(AwsClientSettings awsClientSettings,
            AwsRegion region, IEnumerable<string> instanceIds = null);
        IAwsVolumesClient CreateAwsVolumesClient(AwsClientSettings awsClientSettings, AwsRegion region);
        IAwsVolumeStatusClient CreateAwsVolumeStatusClient(AwsClientSettings awsClientSettings, AwsRegion region);
        IAwsAutoScalingClient CreateAutoScalingClient(AwsClientSettings awsClientSettings,
            AwsRegion region, IEnumerable<string> instanceIds = null);
    }
}
