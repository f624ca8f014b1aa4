/*
 * Creates an Amazon CloudWatch client for a region using the caller's credentials and proxy, the
 * retry limit from the injected polling settings, and endpoints set by the injected config
 * initializer. Null dependencies are refused at construction, so Create relies on all three being
 * present. Each Create call works through the same steps in order: security protocols, a new
 * config with MaxErrorRetry, the proxy, endpoints, then new credentials and a new client. No
 * client or config is reused across calls.
 */
using System;
using Amazon;
using Amazon.CloudWatch;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CentralizedSettings;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AmazonCloudWatchClientFactory : IAmazonCloudWatchClientFactory
    {
        private readonly ICloudPollingSettings _cloudPollingSettings;
        private readonly IClientConfigInitializer _clientConfigInitializer;
        private readonly IServicePointSettingsHelper _servicePointSettingsHelper;

        public AmazonCloudWatchClientFactory(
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

        public IAmazonCloudWatch Create(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException(nameof(awsClientSettings));
            }

            // Done on every call, ahead of building the config and client.
            _servicePointSettingsHelper.SetSecurityProtocols();

            var config = new AmazonCloudWatchConfig
            {
                MaxErrorRetry = _cloudPollingSettings.AwsMaxErrorRetry
            };
            config.SetProxy(awsClientSettings.Proxy);
            // The client receives the config that the initializer returns.
            config = _clientConfigInitializer.InitializeEndPoints(config, region);

            // Credentials can't be null here, since AwsClientSettings rejects null credentials in
            // its constructor.
            var credentials = new BasicAWSCredentials(awsClientSettings.Credentials.AccessKeyId,
                                                      awsClientSettings.Credentials.SecretAccessKey);

            return new AmazonCloudWatchClient(credentials, config);
        }
    }
}
