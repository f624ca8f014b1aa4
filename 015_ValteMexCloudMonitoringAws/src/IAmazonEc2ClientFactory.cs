/*
 * Builds an SDK EC2 client for the given settings and region.
 */
using Amazon.EC2;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAmazonEc2ClientFactory
    {
        IAmazonEC2 Create(AwsClientSettings awsClientSettings, AwsRegion region);
    }
}
