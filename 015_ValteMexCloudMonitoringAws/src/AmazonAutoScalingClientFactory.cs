/*
 * Builds an Amazon Auto Scaling client for one region from caller-supplied credentials and proxy,
 * with the retry limit taken from the injected polling settings and endpoints filled in by the
 * injected config initializer. The constructor refuses any null dependency, so Create can use all
 * three without further checks. Create runs in a fixed order: security protocols, a new config
 * carrying MaxErrorRetry, the proxy, endpoint initialization, then a fresh credential object and
 * client. Nothing is cached between calls.
 */
using System;
using Amazon;
using Amazon.AutoScaling;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CentralizedSettings;

namespace ValteMex.CloudMonitoring.Aws
{
    class AmazonAutoScalingClientFactory : IAmazonAutoScalingClientFactory
    {
        private readonly ICloudPollingSettings _cloudPollingSettings;
        private readonly IClientConfigInitializer _clientConfigInitializer;
        private readonly IServicePointSettingsHelper _servicePointSettingsHelper;

        public AmazonAutoScalingClientFactory(
            ICloudPollingSettings cloudPollingSettings,
            IClientConfigInitializer clientConfigInitializer,
            IServicePointSettingsHelper servicePointSettingsHelper)
        {
            if (cloudPollingSettings == null)
            {
                throw new ArgumentNullException(nameof(cloudPollingSettings));
            }
            if (clientConfigInitializer == null)
            {
                throw new ArgumentNullException(nameof(clientConfigInitializer));
            }
            if (servicePointSettingsHelper == null)
            {
                throw new ArgumentNullException(nameof(servicePointSettingsHelper));
            }
            _cloudPollingSettings = cloudPollingSettings;
            _clientConfigInitializer = clientConfigInitializer;
            _servicePointSettingsHelper = servicePointSettingsHelper;
        }

        public IAmazonAutoScaling Create(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException(nameof(awsClientSettings));
            }

            // Runs on every Create call, before any config or client is built.
            _servicePointSettingsHelper.SetSecurityProtocols();

            var config = new AmazonAutoScalingConfig
            {
                MaxErrorRetry = _cloudPollingSettings.AwsMaxErrorRetry
            };
            config.SetProxy(awsClientSettings.Proxy);
            // The config returned by InitializeEndPoints goes to the client, not the one built
            // above, so it has to carry the proxy and retry values forward.
            config = _clientConfigInitializer.InitializeEndPoints(config, region);

            // Credentials cannot be null here, because AwsClientSettings rejects null credentials
            // in its constructor.
            var credentials = new BasicAWSCredentials(awsClientSettings.Credentials.AccessKeyId,
                                                      awsClientSettings.Credentials.SecretAccessKey);

            return new AmazonAutoScalingClient(credentials, config);
        }
    }
}
