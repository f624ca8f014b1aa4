/*
 * Produces an Amazon EC2 client for one region from the caller's credentials and proxy, taking the
 * retry limit from the injected polling settings and letting the injected config initializer set
 * endpoints. All three dependencies must be non-null at construction. Create sets security
 * protocols first, then builds a config with MaxErrorRetry, applies the proxy and initializes
 * endpoints. It returns a client built with freshly created credentials, so each call yields a
 * separate client.
 */
using System;
using Amazon;
using Amazon.EC2;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CentralizedSettings;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AmazonEc2ClientFactory: IAmazonEc2ClientFactory
    {
        private readonly ICloudPollingSettings _cloudPollingSettings;
        private readonly IClientConfigInitializer _clientConfigInitializer;
        private readonly IServicePointSettingsHelper _servicePointSettingsHelper;

        /// <summary>
        /// Default wiring uses the shared CloudPollingSettings.Instance plus new initializer and
        /// helper objects. AmazonClientFactory gets this wiring through its parameterless
        /// constructor.
        /// </summary>
        public AmazonEc2ClientFactory(): this(CloudPollingSettings.Instance, new ClientConfigInitializer(), new ServicePointSettingsHelper())
        {
        }

        public AmazonEc2ClientFactory(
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

        public IAmazonEC2 Create(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException(nameof(awsClientSettings));
            }
            
            // Repeated on each call, before the config exists.
            _servicePointSettingsHelper.SetSecurityProtocols();
            
            var config = new AmazonEC2Config
            {
                MaxErrorRetry = _cloudPollingSettings.AwsMaxErrorRetry
            };
            config.SetProxy(awsClientSettings.Proxy);
            // Whatever InitializeEndPoints returns is the config the client is built with.
            config = _clientConfigInitializer.InitializeEndPoints(config, region);

            var credentials = new BasicAWSCredentials(awsClientSettings.Credentials.AccessKeyId,
                                                      awsClientSettings.Credentials.SecretAccessKey);

            return new AmazonEC2Client(credentials, config);
        }
    }
}
