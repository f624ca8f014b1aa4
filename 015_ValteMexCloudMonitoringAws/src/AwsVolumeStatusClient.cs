/*
 * Queries the status of EC2 volumes in one region and maps each returned item to a
 * CloudVolumeStatus holding the volume id and its status. The constructor obtains an EC2 client
 * from the injected factory for the given settings and region. DescribeVolumeStatus builds a
 * single request from all ids, sends it through TryDescribeVolumeStatus and converts each returned
 * item. The EC2 client belongs to this object and is released by Dispose.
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
    public class AwsVolumeStatusClient : IAwsVolumeStatusClient
    {
        /// <summary>
        /// The EC2 client this object disposes; it is set to null once released.
        /// </summary>
        private IAmazonEC2 _amazonClient;
        private bool _isDisposed;

        public AwsVolumeStatusClient(IAmazonEc2ClientFactory amazonEc2ClientFactory, AwsClientSettings awsClientSettings,
            AwsRegion region)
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
            // All three arguments are checked first, so the factory is never called with a null
            // argument.
            _amazonClient = amazonEc2ClientFactory.Create(awsClientSettings, region);
        }

        public IEnumerable<CloudVolumeStatus> DescribeVolumeStatus(IEnumerable<string> volumeIds)
        {
            if (volumeIds == null)
            {
                throw new ArgumentNullException("volumeIds");
            }
            // An empty id list returns an empty result without any call to EC2.
            if (!volumeIds.Any())
            {
                return Enumerable.Empty<CloudVolumeStatus>();
            }

            var results = new List<CloudVolumeStatus>();
            var describeVolumeStatusRequest = CreateDescribeVolumeRequest(volumeIds);
            var describeVolumeStatusResponse = TryDescribeVolumeStatus(describeVolumeStatusRequest);
            // A response whose VolumeStatuses is null yields an empty list instead of throwing;
            // otherwise there is one entry per returned item, in response order.
            results.AddRange(
                describeVolumeStatusResponse.VolumeStatuses?.Select(ConvertVolume) ?? Enumerable.Empty<CloudVolumeStatus>());
            return results;
        }

        private DescribeVolumeStatusResponse TryDescribeVolumeStatus(
            DescribeVolumeStatusRequest describeVolumeStatusRequest)
        {
            try
            {
                return _amazonClient.DescribeVolumeStatus(describeVolumeStatusRequest);
            }
            catch (AmazonServiceException ex)
            {
                // Only AmazonServiceException is wrapped; any other exception passes through
                // unchanged.
                throw new AwsServiceException(ex);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private DescribeVolumeStatusRequest CreateDescribeVolumeRequest(IEnumerable<string> volumeIds)
        {
            var request = new DescribeVolumeStatusRequest
            {
                VolumeIds = volumeIds.ToList()
            };
            return request;
        }

        private static CloudVolumeStatus ConvertVolume(VolumeStatusItem volumeStatusItem)
        {
            var volume = new CloudVolumeStatus
            {
                DiskIdentifier = volumeStatusItem.VolumeId,
                Status = volumeStatusItem.VolumeStatus.Status
            };
            return volume;
        }

        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                // A call with isDisposing false, or a repeat call, releases nothing, but the
                // finally block still marks the object as disposed.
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
