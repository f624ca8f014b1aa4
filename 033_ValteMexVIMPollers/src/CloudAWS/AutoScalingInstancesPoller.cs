/*
 * Fetches Auto Scaling details for a set of instance IDs in one AWS region.
 * PollAutoScalingInstances checks its arguments and asks the injected factory for a client built
 * from the settings, the region and the IDs. It calls DescribeAutoScalingInstances once on that
 * client. The using block disposes the client when the method returns.
 */
using System;
using System.Collections.Generic;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    public class AutoScalingInstancesPoller : IAutoScalingInstancesPoller
    {
        /// <summary>
        /// Source of the per-call Auto Scaling client. It is set once in the constructor and cannot
        /// be null after construction.
        /// </summary>
        private readonly IAmazonClientFactory _amazonClientFactory;

        public AutoScalingInstancesPoller(IAmazonClientFactory amazonClientFactory)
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
        public IEnumerable<AutoScalingInstanceResult> PollAutoScalingInstances(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds)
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

            // The instance IDs go to the factory rather than to the describe call, so each call
            // builds a client for its own set of IDs.
            using (var describeAutoScalingInstancesClient = _amazonClientFactory.CreateAutoScalingClient(awsClientSettings, region, instanceIds))
            {
                return describeAutoScalingInstancesClient.DescribeAutoScalingInstances();
            }
        }
    }
}
