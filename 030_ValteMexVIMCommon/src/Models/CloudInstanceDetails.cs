/*
 * Carries the descriptive attributes of one cloud instance as a data contract with no logic of its
 * own; every property is a DataMember, so all of them serialize under the shared domain namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Namespace = DomainModelNamespace.Namespace)]
    public class CloudInstanceDetails
    {
        /// <summary>
        /// Kept apart from the string InstanceStateName; nothing in this class keeps the two in
        /// step.
        /// </summary>
        [DataMember]
        public CloudInstanceState InstanceState { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public string PublicDnsName { get; set; }

        [DataMember]
        public string PrivateDnsName { get; set; }

        [DataMember]
        public bool SourceDestCheck { get; set; }

        [DataMember]
        public string StateTransitionReason { get; set; }

        [DataMember]
        public string MonitoringState { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string InstanceStateName { get; set; }

        /// <summary>
        /// None of the three lists is created here, so they stay null until a caller or the
        /// serializer sets them.
        /// </summary>
        [DataMember]
        public List<IpAddress> IpAddresses { get; set; }

        [DataMember]
        public List<string> MacAddresses { get; set; }

        [DataMember]
        public List<GroupIdentifier> SecurityGroups { get; set; }

        [DataMember]
        public bool EbsOptimized { get; set; }

        [DataMember]
        public string RootDeviceName { get; set; }

        [DataMember]
        public string KernelId { get; set; }

        [DataMember]
        public string RamdiskId { get; set; }

        /// <summary>
        /// A value type, so an unset launch time still serializes, as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LaunchTime { get; set; }
    }
}
