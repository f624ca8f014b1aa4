/*
 * Hands out the monitoring-level AWS clients (metrics, virtual machines, volumes, volume status
 * and auto scaling), each as a new object per call. The virtual machine, volume and volume status
 * clients all receive the one EC2 client factory held by this instance. The metrics and auto
 * scaling clients get only the settings, the region and their own arguments.
 */
using System;
using System.Collections.Generic;
using Amazon;
using ValteMex.CloudMonitoring.Shared.AwsRegions;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AmazonClientFactory : IAmazonClientFactory
    {
        private readonly IAmazonEc2ClientFactory _amazonEc2ClientFactory;

        /// <summary>
        /// With no arguments, the EC2 client factory comes from AmazonEc2ClientFactory's
        /// parameterless constructor and its default wiring.
        /// </summary>
        public AmazonClientFactory() : this(new AmazonEc2ClientFactory())
        {
        }

        public AmazonClientFactory(IAmazonEc2ClientFactory amazonEc2ClientFactory)
        {
            if (amazonEc2ClientFactory == null)
            {
                throw new ArgumentNullException(nameof(amazonEc2ClientFactory));
            }
            _amazonEc2ClientFactory = amazonEc2ClientFactory;
        }

        public IAwsMetricsClient CreateAwsMetricsClient(AwsClientSettings awsClientSettings, AwsRegion region, DateTime endTime, TimeSpan aggregationPeriod)
        {
            return new AwsMetricsClient(awsClientSettings, region, endTime, aggregationPeriod);
        }

        /// <summary>
        /// instanceIds defaults to null and is passed on unchanged; CreateAutoScalingClient handles
        /// its instanceIds the same way.
        /// </summary>
        public IAwsVirtualMachinesClient CreateAwsVirtualMachinesClient(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds = null)
        {
            return new AwsVirtualMachinesClient(_amazonEc2ClientFactory, awsClientSettings, region, instanceIds);
        }

        public IAwsVolumesClient CreateAwsVolumesClient(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            return new AwsVolumesClient(_amazonEc2ClientFactory, awsClientSettings, region);
        }

        public IAwsVolumeStatusClient CreateAwsVolumeStatusClient(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            return new AwsVolumeStatusClient(_amazonEc2ClientFactory, awsClientSettings, region);
        }

        public IAwsAutoScalingClient CreateAutoScalingClient(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds = null)
        {
            return new AwsAutoScalingClient(awsClientSettings, region, instanceIds);
        }
    }
}
