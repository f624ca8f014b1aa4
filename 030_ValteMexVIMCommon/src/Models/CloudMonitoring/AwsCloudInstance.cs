using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{   
    /// <summary>
    /// State keeps the raw API text, while Status holds the mapped CloudInstanceState. Both are
    /// sent, and nothing here keeps them in step.
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "AwsCloudInstance", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class AwsCloudInstance
    {
        [DataMember]
        public string Region { get; set; } // Named AWS region e.g "ap_southeast_1" (physical region)

        [DataMember]
        public string AvailabilityZone { get; set; } // Named AWS AvailabilityZone e.g "ap_southeast_1b"

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string InstanceId { get; set; }

        // a 2-tuple EC2 instance type  e.g. t2.micro
        [DataMember]
        public string Type { get; set; } 

        /// <summary>
        /// Gets or sets the Cloud instance status sent from amazon API. This is a string rather than an enum
        /// so that we can present in UI the state as received from the API, and not what we interpret. 
        /// Option available to use Map if needed.
        /// </summary>
        [DataMember]
        public string State { get; set; }

        [DataMember]
        public bool Monitored { get; set; }

        [DataMember]
        public string Platform { get; set; }

        [DataMember]
        public string ReservationOwnerId { get; set; }

        [DataMember]
        public string KeyName { get; set; }

        [DataMember]
        public string VpcId { get; set; }

        [DataMember]
        public string IamRoleName { get; set; }

        /// <summary>
        /// Enum form of the state, next to the raw State string.
        /// </summary>
        [DataMember]
        public CloudInstanceState Status { get; set; }

        [DataMember]
        public string RootDeviceType { get; set; }

        [DataMember]
        public string Tenancy { get; set; }

        [DataMember]
        public bool EbsOptimized { get; set; }

        [DataMember]
        public string ReservationId { get; set; }

        [DataMember]
        public DateTime LaunchTime { get; set; }

        [DataMember]
        public string Architecture { get; set; }

        [DataMember]
        public string SubnetId { get; set; }

        [DataMember]
        public string ImageId { get; set; }

        [DataMember]
        public string PlacementGroupName { get; set; }

        [DataMember]
        public string VirtualizationType { get; set; }

        [DataMember]
        public int AmiLaunchIndex { get; set; }

        [DataMember]
        public bool SourceDestCheck { get; set; }

        [DataMember]
        public string MonitoringState { get; set; }
        
        /// <summary>
        /// Nullable, so null means no managed status was set. CloudInstance.Status is not nullable.
        /// </summary>
        [DataMember]
        public VimManagedStatus? ManagedStatus { get; set; }

        [DataMember]
        public string MonitoredByAccount { get; set; }

        public override string ToString()
        {
            // Uses the invariant culture, so the output does not depend on the thread culture.
            // Null members format as empty text.
            return string.Format(CultureInfo.InvariantCulture, "Region = {0}, Id = {1}, Name = {2}", this.Region, this.InstanceId, this.Name);
        }
    }
}
