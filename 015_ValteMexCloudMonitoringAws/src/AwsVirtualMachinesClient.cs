/*
 * Wraps an EC2 client, created by a factory for one region, for reading instances and elastic IP
 * addresses and for starting, stopping, rebooting and terminating instances. An optional list of
 * instance ids given at construction limits what DescribeInstances and DescribeAddresses return;
 * the action methods take their ids per call instead. Responses go through an instances converter
 * or a networking parser, or are mapped here into AwsInstanceStateChange records. Every method
 * except DescribeAddresses wraps AmazonServiceException in AwsServiceException. Dispose releases
 * the EC2 client and marks the instance disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using Filter = Amazon.EC2.Model.Filter;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class AwsVirtualMachinesClient : AwsRegionClient, IAwsVirtualMachinesClient
    {
        /// <summary>
        /// Null means no restriction. Otherwise it is a snapshot of the ids passed in, so later
        /// changes to the caller's sequence are not seen.
        /// </summary>
        private readonly List<string> _instanceIdsFilter;

        private IAmazonEC2 _amazonClient;
        private bool _disposed;
        private readonly INetworkingDataParser _networkingDataParser;
        private readonly IAwsCloudInstancesConverter _awsCloudInstancesConverter;

        /// <summary>
        /// Uses the concrete converter and parser; the longer overload lets both be supplied.
        /// </summary>
        internal AwsVirtualMachinesClient(IAmazonEc2ClientFactory amazonEc2ClientFactory, AwsClientSettings awsClientSettings, AwsRegion region, IEnumerable<string> instanceIds = null)
            : this(amazonEc2ClientFactory, awsClientSettings, region, new AwsCloudInstancesConverter(), new NetworkingDataParser(), instanceIds)
        {
        }

        /// <summary>
        /// Only the factory and the two helpers are checked here; the settings and region go to the
        /// base constructor unchecked in this class.
        /// </summary>
        internal AwsVirtualMachinesClient(
            IAmazonEc2ClientFactory amazonEc2ClientFactory, 
            AwsClientSettings awsClientSettings,
            AwsRegion region,
            IAwsCloudInstancesConverter awsCloudInstancesConverter,
            INetworkingDataParser networkingDataParser,
            IEnumerable<string> instanceIds = null)
            : base(awsClientSettings, region)
        {
            if (amazonEc2ClientFactory == null)
            {
                throw new ArgumentNullException("amazonEc2ClientFactory");
            }
            if (awsCloudInstancesConverter == null)
            {
                throw new ArgumentNullException("awsCloudInstancesConverter");
            }
            if (networkingDataParser == null)
            {
                throw new ArgumentNullException("networkingDataParser");
            }
            _networkingDataParser = networkingDataParser;
            _awsCloudInstancesConverter = awsCloudInstancesConverter;
            if (instanceIds != null)
            {
                // ToList enumerates the sequence once, so the filter is fixed from here on.
                _instanceIdsFilter = instanceIds.ToList();
            }

            // The EC2 client is created last, after every argument check has passed.
            _amazonClient = amazonEc2ClientFactory.Create(awsClientSettings, region);
        }

        /// <summary>
        /// Reads list of AWS elastic Ip addresses.
        /// </summary>
        /// <returns>List of AWS Ip addresses.</returns>
        public IList<AwsIpAddress> DescribeAddresses()
        {
            // Unlike the other methods, this one does not catch AmazonServiceException, so SDK
            // errors reach the caller unwrapped.
            var request = GetDescribeAddressesRequest();
            var response = _amazonClient.DescribeAddresses(request);
            return _networkingDataParser.ParseElasticAddresses(response).ToList();
        }
    
        public IList<AwsVirtualMachine> DescribeInstances()
        {
            try
            {
                // Without a filter an empty id list is sent, which EC2 treats as no restriction on
                // instance ids.
                var request = GetDescribeInstancesRequest();
                var awsResponse = _amazonClient.DescribeInstances(request);
                // The region's system name is passed through so the converter can attach it to
                // each virtual machine.
                return _awsCloudInstancesConverter.ConvertToAwsVirtualMachines(awsResponse, Region.SystemName).ToList();
            }
            catch (AmazonServiceException ex)
            {
                throw new AwsServiceException(ex);
            }
        }

        public IList<AwsInstanceStateChange> StartInstances(List<string> instanceIds)
        {
            try
            {
                var request = new StartInstancesRequest()
                {
                    InstanceIds = instanceIds
                };

                // StartingInstances holds the state before and after for each instance, and
                // CreateManagementActionResult maps it.
                var response = _amazonClient.StartInstances(request);
                return CreateManagementActionResult(response.StartingInstances);
            }
            catch (AmazonServiceException ex)
            {
                throw new AwsServiceException(ex);
            }
        }

        public IList<AwsInstanceStateChange> StopInstances(List<string> instanceIds, bool force)
        {
            try
            {
                // Force is passed straight to EC2 for each listed instance.
                var request = new StopInstancesRequest()
                {
                    InstanceIds = instanceIds,
                    Force = force
                };

                var response = _amazonClient.StopInstances(request);
                return CreateManagementActionResult(response.StoppingInstances);
            }
            catch (AmazonServiceException ex)
            {
                throw new AwsServiceException(ex);
            }
        }

        public IList<AwsInstanceStateChange> RebootInstances(List<string> instanceIds)
        {
            try
            {
                var request = new RebootInstancesRequest()
                {
                    InstanceIds = instanceIds
                };

                // A reboot response carries no state changes, so on status 200 a result is built
                // from the requested ids; any other status returns null instead of throwing.
                var response = _amazonClient.RebootInstances(request);
                return (response.HttpStatusCode == HttpStatusCode.OK)
                    ? CreateRebootActionResult(instanceIds) : null;
            }
            catch (AmazonServiceException ex)
            {
                throw new AwsServiceException(ex);
            }
        }

        public IList<AwsInstanceStateChange> TerminateInstances(List<string> instanceIds)
        {
            try
            {
                var request = new TerminateInstancesRequest()
                {
                    InstanceIds = instanceIds
                };

                var response = _amazonClient.TerminateInstances(request);
                return CreateManagementActionResult(response.TerminatingInstances);
            }
            catch (AmazonServiceException ex)
            {
                throw new AwsServiceException(ex);
            }
        }

        /// <summary>
        /// A null list gives null rather than an empty list; each entry keeps its instance id and
        /// gets both states converted.
        /// </summary>
        private List<AwsInstanceStateChange> CreateManagementActionResult(List<InstanceStateChange> instances)
        {
            return instances == null
                ? null
                : instances.Select(instance => new AwsInstanceStateChange
                {
                    InstanceId = instance.InstanceId,
                    CurrentState = ConvertToAwsVirtualMachineState(instance.CurrentState),
                    PreviousState = ConvertToAwsVirtualMachineState(instance.PreviousState)
                }).ToList();
        }

        /// <summary>
        /// Reports every id as Running both before and after, because nothing in the reboot reply
        /// says otherwise; for ["i-1","i-2"] it yields two entries with Running/Running.
        /// </summary>
        private List<AwsInstanceStateChange> CreateRebootActionResult(List<string> instanceIds)
        {
            if (instanceIds == null) return null;

            var instances = instanceIds.Select(id => new AwsInstanceStateChange
            {
                InstanceId = id,
                CurrentState = AwsVirtualMachineState.Running,
                PreviousState = AwsVirtualMachineState.Running
            });
            return instances.ToList();
        }

        /// <summary>
        /// A null state becomes Unknown. Otherwise the numeric code goes to EnumHelper.GetEnumValue
        /// with Unknown as the fallback, and a missing code is passed as -1.
        /// </summary>
        private AwsVirtualMachineState ConvertToAwsVirtualMachineState(InstanceState state)
        {
            return state == null
                ? AwsVirtualMachineState.Unknown
                : EnumHelper.GetEnumValue(state.Code ?? -1, AwsVirtualMachineState.Unknown);
        }

        private DescribeAddressesRequest GetDescribeAddressesRequest()
        {
            // With a filter, the instance-id filter keeps only addresses associated with the
            // listed instances; without one, all addresses in the region are requested.
            return _instanceIdsFilter == null
                ? new DescribeAddressesRequest()
                : new DescribeAddressesRequest
                           {
                               Filters = new List<Filter>
                                             {
                                                 new Filter("instance-id", _instanceIdsFilter)
                                             }
                           };
        }

        private DescribeInstancesRequest GetDescribeInstancesRequest()
        {
            // The filter list itself is used as the request's id list, not a copy.
            return new DescribeInstancesRequest
                       {
                           InstanceIds = _instanceIdsFilter ?? new List<string>()
                       };
        }         

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finally block sets the flag even when isDisposing is false or the client's Dispose
        /// throws, so any later Dispose call returns at once.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                if(_disposed)
                {
                    return;
                }

                if(!isDisposing)
                {
                    return;
                }

                if(_amazonClient != null)
                {
                    // The reference is cleared only after the client's Dispose returns.
                    _amazonClient.Dispose();
                    _amazonClient = null;
                }
            }
            finally
            {
                _disposed = true;
            }
        }
    }
}
