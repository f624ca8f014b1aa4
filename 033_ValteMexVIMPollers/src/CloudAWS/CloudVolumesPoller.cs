/*
 * Fetches volume descriptions for a set of instance IDs in one AWS region. PollVolumes checks its
 * arguments, gets a volumes client from the injected factory and passes the instance IDs to
 * DescribeVolumes. It returns the results as a list built before the client is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    public class CloudVolumesPoller : ICloudVolumesPoller
    {
        private readonly IAmazonClientFactory _amazonClientFactory;

        public CloudVolumesPoller(IAmazonClientFactory amazonClientFactory)
        {
            if (amazonClientFactory == null)
            {
                throw new ArgumentNullException("amazonClientFactory");
            }
            _amazonClientFactory = amazonClientFactory;
        }

        /// <summary>
        /// Null checks run in the order settings, instanceIds, region. When several arguments are
        /// null, the first one in that order names the exception.
        /// </summary>
        public IEnumerable<CloudVolume> PollVolumes(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds)
        {
            if (awsClientSettings == null)
            {
                throw new ArgumentNullException("awsClientSettings");
            }

            if (instanceIds == null)
            {
                throw new ArgumentNullException("instanceIds");
            }

            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            using (var describeVolumesClient = _amazonClientFactory.CreateAwsVolumesClient(awsClientSettings, region))
            {
                // ToList reads the whole result while the client is still open, so nothing is
                // enumerated after the using block disposes the client.
                return describeVolumesClient.DescribeVolumes(instanceIds).ToList();
            }
        }
    }
}
