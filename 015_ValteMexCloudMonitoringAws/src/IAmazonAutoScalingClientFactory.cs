/*
 * Builds an SDK auto scaling client for the given settings and region.
 */
using Amazon.AutoScaling;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAmazonAutoScalingClientFactory
    {
        IAmazonAutoScaling Create(AwsClientSettings awsClientSettings, AwsRegion region);
    }
}
