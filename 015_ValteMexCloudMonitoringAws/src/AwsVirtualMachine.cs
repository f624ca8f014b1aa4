/*
 * Describes one AWS instance and maps it onto the shared CloudInstanceDetails model. CopyTo copies
 * the scalar fields and converts the state through its numeric value. It builds the address list
 * by merging the instance's own addresses with the supplied elastic ones, then converts each
 * address to the common IpAddress type. Security groups and MAC addresses are copied into new
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsVirtualMachine
    {
        public string InstanceId { get; internal set; }
        public AwsVirtualMachineState State { get; internal set; }
        public string StateName { get; internal set; }

        public IReadOnlyList<AwsIpAddress> IpAddresses { get; internal set; }
        public IReadOnlyList<string> MacAddresses { get; internal set; }
        public string PublicDnsName { get; internal set; }
        public string PrivateDnsName { get; internal set; }
        public bool SourceDestCheck { get; internal set; }
        public string StateTransitionReason { get; internal set; }
        public string Type { get; internal set; }
        public IReadOnlyList<AwsGroupIdentifier> SecurityGroups { get; internal set; }
        public bool EbsOptimized { get; internal set; }
        public string RootDeviceName { get; internal set; }
        public string KernelId { get; internal set; }
        public string RamdiskId { get; internal set; }
        public string MonitoringState { get; internal set; }
        public string Region { get; internal set; }
        public string AvailabilityZone { get; internal set; }
        public string Name { get; internal set; }
        public DateTime LaunchTime { get; internal set; }
        public string Architecture { get; internal set; }
        public string SubnetId { get; internal set; }
        public string ImageId { get; internal set; }
        public string PlacementGroupName { get; internal set; }
        public string VirtualizationType { get; internal set; }
        public int AmiLaunchIndex { get; internal set; }
        public bool Monitored { get; internal set; }
        public string Platform { get; internal set; }
        public string ReservationOwnerId { get; internal set; }
        public string KeyName { get; internal set; }
        public string VpcId { get; internal set; }
        public string IamRoleName { get; internal set; }
        public string RootDeviceType { get; internal set; }
        public string Tenancy { get; internal set; }
        public string ReservationId { get; internal set; }

        public override string ToString()
        {
            return $"AwsVirtualMachine:'{InstanceId}', State={State}";
        }

        /// <summary>
        /// Overwrites only the assigned fields of instanceResult; InstanceId, Region,
        /// AvailabilityZone, ImageId and similar properties are not copied. IpAddresses,
        /// MacAddresses, SecurityGroups and elasticIpAddresses must be non-null, or the LINQ calls
        /// throw.
        /// </summary>
        public void CopyTo(CloudInstanceDetails instanceResult, IEnumerable<AwsIpAddress> elasticIpAddresses)
        {
            instanceResult.InstanceName = Name;
            // The state goes across as its integer value with CloudInstanceState.Unknown as the
            // fallback, so the mapping depends on both enums sharing the same numbers.
            instanceResult.InstanceState = EnumHelper.GetEnumValue((int)State, CloudInstanceState.Unknown);
            instanceResult.InstanceStateName = StateName;
            instanceResult.PublicDnsName = PublicDnsName;
            instanceResult.PrivateDnsName = PrivateDnsName;
            instanceResult.SourceDestCheck = SourceDestCheck;
            instanceResult.StateTransitionReason = StateTransitionReason;
            instanceResult.MonitoringState = MonitoringState;
            instanceResult.Type = Type;
            // The merge is lazy until ToList runs here, so elasticIpAddresses is enumerated once
            // per instance address during filtering.
            instanceResult.IpAddresses = ExtractIpAddresses(this, elasticIpAddresses)
                .Select(ConvertToIpAddress)
                .ToList();
            instanceResult.MacAddresses = MacAddresses.ToList();
            instanceResult.SecurityGroups = SecurityGroups.Select(ConvertToSecurityGroups).ToList();
            instanceResult.EbsOptimized = EbsOptimized;
            instanceResult.RootDeviceName = RootDeviceName;
            instanceResult.KernelId = KernelId;
            instanceResult.RamdiskId = RamdiskId;
            instanceResult.LaunchTime = LaunchTime;
        }

        public static IEnumerable<AwsIpAddress> ExtractIpAddresses(AwsVirtualMachine instance, IEnumerable<AwsIpAddress> elasticAddresses)
        {
            IReadOnlyList<AwsIpAddress> awsIpAddresses = instance.IpAddresses;

            return awsIpAddresses
                .Where(ip => elasticAddresses.All(el => ip.Address != el.Address))
                .Union(elasticAddresses);
        }

        /// <summary>
        /// PrimaryPrivate maps to plain Private, and any kind not listed becomes Undefined instead
        /// of throwing, so new AWS address kinds still convert.
        /// </summary>
        public static IpAddress ConvertToIpAddress(AwsIpAddress awsIpAddress)
        {
            IpAddressType ipAddressType;
            switch (awsIpAddress.Type)
            {
                case AwsIpAddressType.PrimaryPrivate:
                    ipAddressType = IpAddressType.Private;
                    break;
                case AwsIpAddressType.SecondaryPrivate:
                    ipAddressType = IpAddressType.SecondaryPrivate;
                    break;
                case AwsIpAddressType.Public:
                    ipAddressType = IpAddressType.Public;
                    break;
                case AwsIpAddressType.Elastic:
                    ipAddressType = IpAddressType.Elastic;
                    break;
                default:
                    ipAddressType = IpAddressType.Undefined;
                    break;
            }

            return new IpAddress
            {
                Address = awsIpAddress.Address,
                Type = ipAddressType,
            };
        }

        /// <summary>
        /// Only the id and name carry over into the common group type.
        /// </summary>
        private static GroupIdentifier ConvertToSecurityGroups(AwsGroupIdentifier awsGroupIdentifier)
        {
            return new GroupIdentifier
            {
                GroupId = awsGroupIdentifier.GroupId,
                GroupName = awsGroupIdentifier.GroupName,
            };
        }
    }
}
