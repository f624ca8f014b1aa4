/*
 * Points an AWS SDK client config at a region, using either an explicit service URL or a named
 * region endpoint.
 */
using Amazon;
using Amazon.Runtime;

using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public class ClientConfigInitializer : IClientConfigInitializer
    {
        public TClientConfig InitializeEndPoints<TClientConfig>(TClientConfig clientConfig, AwsRegion region)
            where TClientConfig : ClientConfig
        {
            // An alternative URL takes precedence over the region name; if both are blank or
            // whitespace, the config keeps whatever endpoint it already had.
            if (!string.IsNullOrWhiteSpace(region.AlternativeServiceUrl))
            {
                clientConfig.ServiceURL = region.AlternativeServiceUrl;
            }
            else if (!string.IsNullOrWhiteSpace(region.Name))
            {
                clientConfig.RegionEndpoint = RegionEndpoint.GetBySystemName(region.Name);
            }

            return clientConfig;
        }
    }
}
