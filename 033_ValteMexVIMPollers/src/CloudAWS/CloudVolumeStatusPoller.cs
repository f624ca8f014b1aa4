/*
 * Fetches the status of given volumes in one AWS region. PollVolumeStatus checks its arguments,
 * gets a volume status client from the injected factory and passes the volume IDs to
 * DescribeVolumeStatus. It copies the results into a list before the client is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    public class CloudVolumeStatusPoller : ICloudVolumeStatusPoller
    {
        private readonly IAmazonClientFactory _amazonClientFactory;

        public CloudVolumeStatusPoller(IAmazonClientFactory amazonClientFactory)
        {
            if (amazonClientFactory == null)
            {
                throw new ArgumentNullException("amazonClientFactory");
            }
            _amazonClientFactory = amazonClientFactory;
        }

        /// <summary>
        /// Null checks run in the order settings, region, volumeIds. When several arguments are
        /// null, the first one in that order names the exception.
        /// </summary>
        public IEnumerable<CloudVolumeStatus> PollVolumeStatus(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> volumeIds)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException("awsClientSettings");
            }

            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            if (volumeIds == null)
            {
                throw new ArgumentNullException("volumeIds");
            }

            using (var describeVolumeStatusClient = _amazonClientFactory.CreateAwsVolumeStatusClient(awsClientSettings, region))
            {
                // ToList reads the whole result while the client is still open, so the caller
                // never enumerates a sequence after the client has been disposed.
                return describeVolumeStatusClient.DescribeVolumeStatus(volumeIds).ToList();
            }
        }
    }
}
