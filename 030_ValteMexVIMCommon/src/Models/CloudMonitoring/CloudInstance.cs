using System;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    /// <summary>
    /// Internal model. Its Status is a VimManagedStatus, not the CloudInstanceState used by
    /// AwsCloudInstance.
    /// </summary>
    public class CloudInstance
    {
        #region Properties

        public int Id { get; set; }
        public int RegionId { get; set; }
        public int AccountId { get; set; }
        public string AvailabilityZone { get; set; } // Named AWS AvailabilityZone e.g "ap_southeast_1b"
        public string Name { get; set; }
        public string InstanceId { get; set; }
        public string Type { get; set; } // e.g. t2.micro
        public string State { get; set; }
        public bool IsMonitored { get; set; }
        public bool IsUnmanaged { get; set; }
        public string Platform { get; set; }

        /// <summary>
        /// Gets or sets the instance status which indicates the setting of auto-management 
        /// for a set of instances and whether they are in scope or out of scope for management
        /// </summary>
        public VimManagedStatus Status { get; set; }
        public string ReservationOwnerId { get; set; }
        public string KeyName { get; set; }
        public string VpcId { get; set; }
        public string IamRoleName { get; set; }
        public string RootDeviceType { get; set; }
        public bool EbsOptimized { get; set; }
        public string Tenancy { get; set; }
        public string ReservationId { get; set; }
        public DateTime LaunchTime { get; set; }
        public string Architecture { get; set; }
        public string SubnetId { get; set; }
        public string ImageId { get; set; }
        public string PlacementGroupName { get; set; }
        public string VirtualizationType { get; set; }
        public int AmiLaunchIndex { get; set; }
        public bool SourceDestCheck { get; set; }
        public string MonitoringState { get; set; }
        public string AutoScalingGroupName { get; set; }

        #endregion
    }
}
