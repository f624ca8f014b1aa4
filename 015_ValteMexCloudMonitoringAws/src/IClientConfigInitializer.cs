/*
 * Contract for pointing any SDK client config at a region; it returns the same config type it
 * receives.
 */
using Amazon.Runtime;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IClientConfigInitializer
    {
        TClientConfig InitializeEndPoints<TClientConfig>(TClientConfig clientConfig, AwsRegion region)
            where TClientConfig : ClientConfig;
    }
}
