/*
 * Builds an SDK CloudWatch client for the given settings and region.
 */
using Amazon.CloudWatch;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAmazonCloudWatchClientFactory
    {
        IAmazonCloudWatch Create(AwsClientSettings awsClientSettings, AwsRegion region);
    }
}
