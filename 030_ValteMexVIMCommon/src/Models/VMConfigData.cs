/*
 * Holds one configuration snapshot of a virtual machine at a sample time, as a serializable data
 * contract. The identity is a single key field that combines the machine ID and the sample time.
 * VirtualMachineID and SampleTime read and write through that key, so Equals and GetHashCode see
 * any change made through them. DataEquals compares only the configuration values, so callers can
 * tell whether two snapshots differ even when their keys differ.
 */
namespace ValteMex.VIM.Common.Models
{
    using ValteMex.Orion.Core.Common.Models;
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract(Name="VMConfigData", Namespace="http://schemas.valtemex.com/2008/Virtualization")]
    public class VMConfigData : IGetIdentifier<VMConfigDataKey>, IEquatable<VMConfigData>
    {
        /// <summary>
        /// The key is the only serialized identity. SampleTime and VirtualMachineID have no
        /// DataMember of their own, so they are restored through it.
        /// </summary>
        [DataMember(Name="ID", Order=1)]
        private VMConfigDataKey _id;

        /// <summary>
        /// Only the key is set, so every configuration property stays null and Deleted stays false.
        /// </summary>
        public VMConfigData(int virtualMachineID, DateTime sampleTime)
        {
            this._id = new VMConfigDataKey(virtualMachineID, sampleTime);
        }

        /// <summary>
        /// Copies the machine's current configuration, so vm must not be null. Deleted is not
        /// copied and stays false.
        /// </summary>
        public VMConfigData(VirtualMachine vm, DateTime sampleTime)
        {
            this._id = new VMConfigDataKey(vm.ID, sampleTime);
            this.ManagedObjectID = vm.ManagedObjectID;
            this.Name = vm.Name;
            // The source HostID is wrapped from a plain int, so a snapshot built here always has a
            // host value, even when it is 0.
            this.HostID = new int?(vm.HostID);
            this.ResourcePoolID = vm.ResourcePoolID;
            this.MemoryConfigured = vm.MemoryConfigured;
            this.TotalStorageSize = vm.TotalStorageSize;
            this.NicCount = vm.NicCount;
            this.VDisksCount = vm.VDisksCount;
            this.ProcessorCount = vm.ProcessorCount;
        }

        /// <summary>
        /// Compares configuration content only and ignores the key and Deleted. A nullable pair
        /// matches only when both are null or both hold the same value. For example, HostID null
        /// against 0 differs because HasValue differs, although GetValueOrDefault gives 0 for both.
        /// A null other gives false.
        /// </summary>
        public bool DataEquals(VMConfigData other)
        {
            return (((((other != null) && (this.ManagedObjectID == other.ManagedObjectID)) && ((this.Name == other.Name) && ((this.HostID.GetValueOrDefault() == other.HostID.GetValueOrDefault()) && (this.HostID.HasValue == other.HostID.HasValue)))) && (((this.ResourcePoolID.GetValueOrDefault() == other.ResourcePoolID.GetValueOrDefault()) && (this.ResourcePoolID.HasValue == other.ResourcePoolID.HasValue)) && ((this.MemoryConfigured.GetValueOrDefault() == other.MemoryConfigured.GetValueOrDefault()) && (this.MemoryConfigured.HasValue == other.MemoryConfigured.HasValue)))) && ((((this.TotalStorageSize.GetValueOrDefault() == other.TotalStorageSize.GetValueOrDefault()) && (this.TotalStorageSize.HasValue == other.TotalStorageSize.HasValue)) && ((this.NicCount.GetValueOrDefault() == other.NicCount.GetValueOrDefault()) && (this.NicCount.HasValue == other.NicCount.HasValue))) && (((this.VDisksCount.GetValueOrDefault() == other.VDisksCount.GetValueOrDefault()) && (this.VDisksCount.HasValue == other.VDisksCount.HasValue)) && ((this.ProcessorCount.GetValueOrDefault() == other.ProcessorCount.GetValueOrDefault()) && (this.ProcessorCount.HasValue == other.ProcessorCount.HasValue)))));
        }

        public bool Equals(VMConfigData other)
        {
            // The exact runtime type must match, so a derived instance never equals a base one;
            // after that only the two key parts are compared.
            return (((other != null) && (other.GetType() == base.GetType())) && ((this.VirtualMachineID == other.VirtualMachineID) && (this.SampleTime == other.SampleTime)));
        }

        public override bool Equals(object obj)
        {
            VMConfigData other = obj as VMConfigData;
            return ((other != null) && this.Equals(other));
        }

        public override int GetHashCode()
        {
            // Formats the same two key parts that Equals compares, so equal objects get equal
            // hashes. For example, ID 7 gives "7-" followed by the sample time in the current
            // culture.
            return string.Format("{0}-{1}", this.VirtualMachineID, this.SampleTime).GetHashCode();
        }

        public DateTime SampleTime
        {
            get
            {
                return this._id.SampleTime;
            }
            set
            {
                this._id.SampleTime = value;
            }
        }

        [DataMember]
        public bool Deleted { get; set; }

        public VMConfigDataKey ID
        {
            get
            {
                return this._id;
            }
        }

        [DataMember]
        public string ManagedObjectID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int? NicCount { get; set; }

        [DataMember]
        public int? ProcessorCount { get; set; }

        [DataMember]
        public long? MemoryConfigured { get; set; }

        [DataMember]
        public int? VDisksCount { get; set; }

        public int VirtualMachineID
        {
            get
            {
                return this._id.VirtualMachineID;
            }
            set
            {
                this._id.VirtualMachineID = value;
            }
        }

        [DataMember]
        public int? HostID { get; set; }

        [DataMember]
        public int? ResourcePoolID { get; set; }

        [DataMember]
        public long? TotalStorageSize { get; set; }
    }
}
