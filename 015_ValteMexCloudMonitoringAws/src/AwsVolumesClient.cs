/*
 * Lists the EBS volumes attached to a set of EC2 instances in one region and returns them as
 * CloudVolume records. It makes a single DescribeVolumes call with an attachment.instance-id
 * filter and converts each returned volume, recording its size, id, type and attached instance.
 * The EC2 client comes from a factory at construction, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsVolumesClient : IAwsVolumesClient
    {
        private IAmazonEC2 _amazonClient;
        private bool _isDisposed;

        /// <summary>
        /// All three arguments are required; the EC2 client is created only after they are checked.
        /// </summary>
        public AwsVolumesClient(IAmazonEc2ClientFactory amazonEc2ClientFactory, AwsClientSettings awsClientSettings, AwsRegion region)
        {
            if (amazonEc2ClientFactory == null)
            {
                throw new ArgumentNullException("amazonEc2ClientFactory");
            }

            if (awsClientSettings == null)
            {
                throw new ArgumentNullException("awsClientSettings");
            }

            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            _amazonClient = amazonEc2ClientFactory.Create(awsClientSettings, region);
        }

        public IEnumerable<CloudVolume> DescribeVolumes(IEnumerable<string> instanceIds)
        {
            if (instanceIds == null)
            {
                throw new ArgumentNullException("instanceIds");
            }

            List<CloudVolume> allVolumes = new List<CloudVolume>();
            // An empty id list returns an empty result without calling AWS.
            if(instanceIds.Any() == false)
            {
                return allVolumes;
            }
            var requestObj = CreateDescribeVolumeRequest(instanceIds);
            var response = TryDescribeVolumes(requestObj);
            // A null Volumes collection in the response is treated as no volumes.
            allVolumes.AddRange(response.Volumes?.Select(ConvertVolume) ?? Enumerable.Empty<CloudVolume>());
            return allVolumes;
        }

        private DescribeVolumesResponse TryDescribeVolumes(DescribeVolumesRequest request)
        {
            try
            {
                return _amazonClient.DescribeVolumes(request);
            }
            catch (AmazonServiceException ex)
            {
                // Service errors come out as AwsServiceException with the SDK exception passed to
                // it; other exceptions pass through unchanged.
                throw new AwsServiceException(ex);
            }
        }

        private DescribeVolumesRequest CreateDescribeVolumeRequest(IEnumerable<string> instanceIds)
        {
            var request = new DescribeVolumesRequest { Filters = new List<Filter>() };
            
            // The attachment.instance-id filter keeps only volumes attached to one of the listed
            // instances; the ids are copied into the filter here.
            var filterByInstanceIds = new Filter
            {
                Name = "attachment.instance-id",
                Values = instanceIds.ToList()
            };
            request.Filters.Add(filterByInstanceIds);
            return request;
        }

        /// <summary>
        /// A missing size becomes 0.
        /// </summary>
        private static CloudVolume ConvertVolume(Volume volume)
        {
            var cloudVolume = new CloudVolume
            {
                Size = volume.Size.GetValueOrDefault(),
                DiskIdentifier = volume.VolumeId,
                Type = volume.VolumeType
            };
            
            // Single throws InvalidOperationException when a volume has no attachment or more than
            // one, which ends the whole DescribeVolumes call.
            var attachment = volume.Attachments.Single();
            cloudVolume.InstanceId = attachment.InstanceId;

            return cloudVolume;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                // The flag is set in the finally block even when nothing is released, so a later
                // Dispose(true) on the same instance does nothing.
                if (_isDisposed || !isDisposing)
                {
                    return;
                }

                if (_amazonClient == null)
                {
                    return;
                }

                _amazonClient.Dispose();
                _amazonClient = null;
            }
            finally
            {
                _isDisposed = true;
            }
        }
    }
}
