// Stands in for Amazon.AutoScaling.AmazonAutoScalingConfig of AWSSDK.AutoScaling (not served): the service's names and
// endpoint for the AWSSDK.Core pipeline; ServiceURL, when set, wins over the region endpoint.
using Amazon.Runtime;
using Amazon.Runtime.Endpoints;
using Amazon.Runtime.Internal;
using Amazon.Util.Internal;

namespace Amazon.AutoScaling
{
    public class AmazonAutoScalingConfig : ClientConfig
    {
        private static readonly string UserAgentString = InternalSDKUtils.BuildUserAgentString("AutoScaling", "4.0.0.0");

        public AmazonAutoScalingConfig()
            : base(new DefaultConfigurationProvider(new IDefaultConfiguration[] { new DefaultConfiguration { Name = DefaultConfigurationMode.Standard, RetryMode = RequestRetryMode.Standard } }))
        {
            ServiceId = "AutoScaling";
            AuthenticationServiceName = "autoscaling";
        }

        public override string RegionEndpointServiceName => "autoscaling";

        public override string ServiceVersion => "2011-01-01";

        public override string UserAgent => UserAgentString;

        public override Endpoint DetermineServiceOperationEndpoint(ServiceOperationEndpointParameters parameters)
        {
            if (!string.IsNullOrEmpty(ServiceURL))
            {
                return new Endpoint(ServiceURL);
            }
            var region = parameters.AlternateEndpoint ?? RegionEndpoint;
            // Always builds autoscaling.<region>.amazonaws.com, unlike the SDK's endpoint rules,
            // which apply FIPS, dual-stack and partition suffixes such as amazonaws.com.cn.
            return new Endpoint("https://autoscaling." + region.SystemName + ".amazonaws.com/");
        }
    }
}
