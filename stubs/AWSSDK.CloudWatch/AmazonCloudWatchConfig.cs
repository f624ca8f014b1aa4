// Stands in for Amazon.CloudWatch.AmazonCloudWatchConfig of AWSSDK.CloudWatch (not served): the service's names and
// endpoint for the AWSSDK.Core pipeline; ServiceURL, when set, wins over the region endpoint.
using Amazon.Runtime;
using Amazon.Runtime.Endpoints;
using Amazon.Runtime.Internal;
using Amazon.Util.Internal;

namespace Amazon.CloudWatch
{
    public class AmazonCloudWatchConfig : ClientConfig
    {
        private static readonly string UserAgentString = InternalSDKUtils.BuildUserAgentString("CloudWatch", "4.0.0.0");

        public AmazonCloudWatchConfig()
            : base(new DefaultConfigurationProvider(new IDefaultConfiguration[] { new DefaultConfiguration { Name = DefaultConfigurationMode.Standard, RetryMode = RequestRetryMode.Standard } }))
        {
            ServiceId = "CloudWatch";
            AuthenticationServiceName = "monitoring";
        }

        public override string RegionEndpointServiceName => "monitoring";

        public override string ServiceVersion => "2010-08-01";

        public override string UserAgent => UserAgentString;

        public override Endpoint DetermineServiceOperationEndpoint(ServiceOperationEndpointParameters parameters)
        {
            if (!string.IsNullOrEmpty(ServiceURL))
            {
                return new Endpoint(ServiceURL);
            }
            // This always builds an amazonaws.com host, while the SDK's endpoint rules also give
            // other partitions their own domains and honor the FIPS and dual-stack settings.
            var region = parameters.AlternateEndpoint ?? RegionEndpoint;
            return new Endpoint("https://monitoring." + region.SystemName + ".amazonaws.com/");
        }
    }
}
