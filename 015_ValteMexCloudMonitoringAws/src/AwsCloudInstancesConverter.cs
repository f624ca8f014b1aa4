/*
 * Flattens an EC2 Describe Instances response into AwsVirtualMachine objects, one per instance
 * across all reservations, each stamped with the given region name and its reservation's ID and
 * owner. Address, security group, IAM role and state-code conversion are delegated to the injected
 * helpers. Missing placement, monitoring, state, platform and name data are replaced by defaults
 * instead of causing a failure. Only instances whose converted state is Running are flagged
 * Monitored. The outer sequences are lazy, so conversion, including every helper call, happens on
 * enumeration and repeats on each re-enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.EC2;
using Amazon.EC2.Model;

namespace ValteMex.CloudMonitoring.Aws
{
    internal class AwsCloudInstancesConverter : IAwsCloudInstancesConverter
    {
        /// <summary>
        /// Platform reported for instances whose Platform value is null, empty or whitespace.
        /// </summary>
        private const string NonWindowsPlatformName = "non-Windows";

        private readonly INetworkingDataParser _networkingDataParser;
        private readonly ISecurityGroupConverter _securityGroupConverter;
        private readonly IIamRoleNameParser _iamRoleNameParser;
        private readonly ICodeConverter _codeConverter;

        /// <summary>
        /// Default wiring with new concrete helper instances; the other constructor rejects null
        /// for each helper.
        /// </summary>
        internal AwsCloudInstancesConverter()
            : this(new NetworkingDataParser(), new SecurityGroupConverter(), new IamRoleNameParser(), new CodeConverter())
        {
        }

        internal AwsCloudInstancesConverter(INetworkingDataParser networkingDataParser,
            ISecurityGroupConverter securityGroupConverter,
            IIamRoleNameParser iamRoleNameParser,
            ICodeConverter codeConverter)
        {
            if (networkingDataParser == null)
            {
                throw new ArgumentNullException(nameof(networkingDataParser));
            }
            if (securityGroupConverter == null)
            {
                throw new ArgumentNullException(nameof(securityGroupConverter));
            }
            if (iamRoleNameParser == null)
            {
                throw new ArgumentNullException(nameof(iamRoleNameParser));
            }
            if (codeConverter == null)
            {
                throw new ArgumentNullException(nameof(codeConverter));
            }
            _networkingDataParser = networkingDataParser;
            _securityGroupConverter = securityGroupConverter;
            _iamRoleNameParser = iamRoleNameParser;
            _codeConverter = codeConverter;
        }

        public IEnumerable<AwsVirtualMachine> ConvertToAwsVirtualMachines(DescribeInstancesResponse response, string regionName)
        {
            // A null response or a null Reservations list gives an empty sequence rather than an
            // exception.
            if (response?.Reservations == null)
            {
                return Enumerable.Empty<AwsVirtualMachine>();
            }

            return response.Reservations.SelectMany(r => ConvertToAwsVirtualMachines(r, regionName));
        }

        private IEnumerable<AwsVirtualMachine> ConvertToAwsVirtualMachines(Reservation reservation, string regionName)
        {
            // A reservation without an Instances list contributes no machines.
            if (reservation.Instances == null)
            {
                return Enumerable.Empty<AwsVirtualMachine>();
            }
            // The reservation is passed down so each machine carries its ReservationId and
            // OwnerId.
            return reservation.Instances.Select(i => ConvertToAwsVirtualMachine(i, regionName, reservation));
        }

        private AwsVirtualMachine ConvertToAwsVirtualMachine(Instance instance, string regionName, Reservation reservation)
        {
            // Both address lists are materialized here so the machine stores fixed lists, not
            // queries that would run the parser again.
            var ipAddresses = _networkingDataParser.ParsePrivateAndPublicIpAddresses(instance).ToList();
            var macAddresses = _networkingDataParser.ParseMacAddresses(instance).ToList();

            // Empty SDK objects stand in for missing placement or monitoring data, so
            // AvailabilityZone, GroupName, Tenancy and State can be read below without a null
            // check.
            var placement = instance.Placement ?? new Placement();
            var monitoring = instance.Monitoring ?? new Monitoring();
            var instanceState = GetInstanceState(instance);
            // A missing numeric code is passed to the converter as -1, the same code
            // GetInstanceState uses when the whole state is missing.
            var stateCode = _codeConverter.ConvertToAwsVirtualMachineState(instanceState.Code ?? -1);
            var shouldMonitorInstance = ShouldMonitorInstance(stateCode);

            // Nullable SDK values collapse to their defaults here: an absent SourceDestCheck or
            // EbsOptimized becomes false, AmiLaunchIndex becomes 0, and an absent LaunchTime
            // becomes default(DateTime) before ToUniversalTime.
            return new AwsVirtualMachine
            {
                Region = regionName,
                InstanceId = instance.InstanceId,
                State = stateCode,
                StateName = instanceState.Name,
                Type = instance.InstanceType,
                SourceDestCheck = instance.SourceDestCheck.GetValueOrDefault(),
                StateTransitionReason = instance.StateTransitionReason,
                PublicDnsName = instance.PublicDnsName,
                PrivateDnsName = instance.PrivateDnsName,
                IpAddresses = ipAddresses,
                MacAddresses = macAddresses,
                SecurityGroups = _securityGroupConverter.ConvertSecurityGroups(instance.SecurityGroups).ToList(),
                RootDeviceName = instance.RootDeviceName,
                KernelId = instance.KernelId,
                RamdiskId = instance.RamdiskId,
                AvailabilityZone = placement.AvailabilityZone,

                Name = GetInstanceName(instance),
                Platform = GetPlatformName(instance),
                Monitored = shouldMonitorInstance, // update 'Monitored' flag, because we must not poll stopped VMs
                ReservationId = reservation.ReservationId,
                LaunchTime = instance.LaunchTime.GetValueOrDefault().ToUniversalTime(),
                Architecture = instance.Architecture,
                SubnetId = instance.SubnetId,
                ImageId = instance.ImageId,
                PlacementGroupName = placement.GroupName, // Only exported if the instance is in a placement group. Default is an empty string
                VirtualizationType = instance.VirtualizationType,
                AmiLaunchIndex = instance.AmiLaunchIndex.GetValueOrDefault(),
                RootDeviceType = instance.RootDeviceType,
                ReservationOwnerId = reservation.OwnerId,
                KeyName = instance.KeyName,
                VpcId = instance.VpcId,
                IamRoleName = _iamRoleNameParser.GetIamRoleName(instance.IamInstanceProfile),
                Tenancy = placement.Tenancy,
                EbsOptimized = instance.EbsOptimized.GetValueOrDefault(),
                MonitoringState = monitoring.State
            };
        }

        /// <summary>
        /// True only for Running; any other converted state gives false, so that machine is not
        /// marked for polling.
        /// </summary>
        private static bool ShouldMonitorInstance(AwsVirtualMachineState stateCode)
        {
            // only running instances are polled
            return stateCode == AwsVirtualMachineState.Running;
        }

        /// <summary>
        /// For example, a Platform value of null or "  " yields "non-Windows", while a non-blank
        /// value such as "windows" is returned unchanged.
        /// </summary>
        private static string GetPlatformName(Instance instance)
        {
            // Platform isn't covered for instances launched with "manual" Linux AMIs, and it's not published for VMs based on Linux-based AMIs launched from Marketplaces.
            // Here we consider "non-Windows" as a default platform for such instances.
            if (string.IsNullOrWhiteSpace(instance.Platform?.Value))
            {
                return NonWindowsPlatformName;
            }
            return instance.Platform.Value;
        }

        /// <summary>
        /// Picks the first tag whose key is exactly "Name" (case-sensitive) and whose value is not
        /// blank, so tags Name=" " then Name="web" give "web". With no such tag, or no tags at all,
        /// the instance ID is used.
        /// </summary>
        private static string GetInstanceName(Instance instance)
        {
            // according to AWS specs, instance Name will be taken from Tags and will be set to strings named "Name"
            var nameTag = instance.Tags?.FirstOrDefault(t => t.Key == "Name" && !string.IsNullOrWhiteSpace(t.Value));
            return nameTag != null ? nameTag.Value : instance.InstanceId;
        }

        /// <summary>
        /// A missing state becomes code -1 with the SDK's "unknown" state name, so callers never
        /// see a null state.
        /// </summary>
        private static InstanceState GetInstanceState(Instance instance)
        {
            var instanceState = instance.State;
            if (instanceState == null)
            {
                instanceState = new InstanceState
                {
                    Code = -1,
                    Name = InstanceStateName.FindValue("unknown")
                };
            }

            return instanceState;
        }
    }
}
