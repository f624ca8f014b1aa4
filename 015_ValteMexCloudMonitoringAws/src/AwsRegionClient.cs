/*
 * Base for region-bound AWS clients: the protected constructor checks its inputs, builds basic
 * access-key credentials and resolves the region endpoint from the region's name, exposing both to
 * derived classes.
 */
using System;
using Amazon;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class AwsRegionClient
    {
        protected AWSCredentials Credentials { get; private set; }
        protected RegionEndpoint Region { get; private set; }

        protected AwsRegionClient(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            // Both arguments are checked first, so a null surfaces as ArgumentNullException naming
            // the parameter.
            if (awsClientSettings == null)
                throw new ArgumentNullException("awsClientSettings");
            if (region == null)
                throw new ArgumentNullException("region");

            Credentials = new BasicAWSCredentials(awsClientSettings.Credentials.AccessKeyId, awsClientSettings.Credentials.SecretAccessKey);
            Region = RegionEndpoint.GetBySystemName(region.Name);
        }
    }
}
