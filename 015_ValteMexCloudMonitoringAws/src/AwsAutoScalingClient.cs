/*
 * Lists Auto Scaling instances for one AWS region through an SDK client that a factory builds in
 * the constructor. Each response page is converted into AutoScalingInstanceResult items and
 * collected into one list. An optional set of instance IDs, stored at construction, filters every
 * page request. The class owns the SDK client and releases it in Dispose.
 */
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CentralizedSettings;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.CloudMonitoring.Aws
{
    using AmazonAutoScalingClient = Amazon.AutoScaling.AmazonAutoScalingClient;
    using IAmazonAutoScaling = Amazon.AutoScaling.IAmazonAutoScaling;

    internal class AwsAutoScalingClient : AwsRegionClient, IAwsAutoScalingClient, IDisposable
    {
        private IAmazonAutoScaling _amazonAutoScaling;
        private bool _disposed;
        private readonly IAutoScalingInstancesResponseConverter _autoScalingInstancesResponseConverter;
        /// <summary>
        /// Null means no filter, so the request carries no instance IDs.
        /// </summary>
        private readonly IEnumerable<string> _instanceIds;


        /// <summary>
        /// Public entry point that passes the default factory, fed by the shared polling settings
        /// singleton, and the default converter into the internal constructor.
        /// </summary>
        public AwsAutoScalingClient(AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds = null)
            : this(awsClientSettings, region, new AmazonAutoScalingClientFactory(CloudPollingSettings.Instance, new ClientConfigInitializer(), new ServicePointSettingsHelper()),
                new AutoScalingInstancesResponseConverter(), instanceIds) { }

        /// <summary>
        /// Lets callers supply their own factory and converter. Both are required, while a null
        /// instanceIds is allowed and means an unfiltered request.
        /// </summary>
        internal AwsAutoScalingClient(AwsClientSettings awsClientSettings, AwsRegion region,
            IAmazonAutoScalingClientFactory amazonAutoScalingClientFactory, IAutoScalingInstancesResponseConverter autoScalingInstancesResponseConverter,
            IEnumerable<string> instanceIds = null) : base(awsClientSettings, region)
        {

            if (amazonAutoScalingClientFactory == null)
            {
                throw new ArgumentNullException("amazonAutoScalingClientFactory");
            }

            if (autoScalingInstancesResponseConverter == null)
            {
                throw new ArgumentNullException("autoScalingInstancesResponseConverter");
            }

            this._autoScalingInstancesResponseConverter = autoScalingInstancesResponseConverter;
            this._instanceIds = instanceIds;
            // The SDK client is created last, only after both arguments have passed their null
            // checks.
            this._amazonAutoScaling = amazonAutoScalingClientFactory.Create(awsClientSettings, region);
        }

        private static Amazon.AutoScaling.Model.DescribeAutoScalingInstancesRequest GetDescribeAddressesRequest(IEnumerable<string> instanceIds)
        {
           // ToList enumerates the IDs once, here, rather than on every page request.
           return  instanceIds == null ? new Amazon.AutoScaling.Model.DescribeAutoScalingInstancesRequest() : new Amazon.AutoScaling.Model.DescribeAutoScalingInstancesRequest() { InstanceIds = instanceIds.ToList() };
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IEnumerable<AutoScalingInstanceResult> DescribeAutoScalingInstances()
        {
            // The request is built once and reused, so every page keeps the same filter and only
            // NextToken changes.
            var describeAutoScalingInstances = GetDescribeAddressesRequest(this._instanceIds);

            var result = new List<AutoScalingInstanceResult>();
            do
            {
                var describeAddressesResponse =  this._amazonAutoScaling.DescribeAutoScalingInstances(describeAutoScalingInstances);

                result.AddRange(this._autoScalingInstancesResponseConverter.Convert(describeAddressesResponse));
                // Feeding the response token back into the same request fetches the next page. A
                // null or empty token ends the loop, and at least one call is always made. For
                // example, tokens "a", "b", null give three calls.
                describeAutoScalingInstances.NextToken = describeAddressesResponse.NextToken;
            } while (!string.IsNullOrEmpty(describeAutoScalingInstances.NextToken));

            return result;
        }

        /// <summary>
        /// Only the explicit Dispose path releases the SDK client. The flag is set in finally, so a
        /// false isDisposing or a throwing release still marks the instance disposed, and later
        /// calls return early.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                if (_disposed)
                {
                    return;
                }
                if (!isDisposing)
                {
                    return;
                }

                if (this._amazonAutoScaling != null)
                {
                    ((IDisposable)this._amazonAutoScaling).Dispose();
                    this._amazonAutoScaling = null;
                }
            }
            finally
            {
                _disposed = true;
            }
        }
    }
}
