using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    /// <summary>
    /// Uses the default contract name and namespace.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CloudVolume
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the ID used by the Cloud platform to identify the disk instance. 
        /// </summary>
        [DataMember]
        public string DiskIdentifier { get; set; }

        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Size is a plain int, and no unit is given in the code.
        /// </summary>
        [DataMember]
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the AWS instance ID, this may be null if the instance is terminated, but likely will have a value.
        /// </summary>
        [DataMember]
        public string InstanceId { get; set; }

        /// <summary>
        /// Always has a value, since an int cannot be null. Zero is also what an unset field holds.
        /// </summary>
        [DataMember]
        public int VirtualMachineId { get; set; }
    }
}
