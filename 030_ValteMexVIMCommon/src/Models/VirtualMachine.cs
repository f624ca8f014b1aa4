/*
 * Models one virtual machine as a serializable data contract that carries inventory facts, current
 * state and performance statistics in a single object. Most members are plain data members. The
 * two DB-prefixed properties are derived instead: they turn the guest and power state objects into
 * their database form and are not serialized. Lists and statistics backed by private fields start
 * as empty or fresh objects, while auto-property statistics start null, so readers must handle the
 * two groups differently. ToString builds a short label from the name and managed object ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VirtualMachine", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VirtualMachine : IGetIdentifier<int>, IManagedObject
    {
        /// <summary>
        /// Creates both state objects up front so DBGuestState and DBPowerState can be read on a
        /// new instance. Data-contract deserialization runs neither constructors nor field
        /// initializers. On a received instance, these objects and every initialized list below
        /// hold only what the incoming data supplies.
        /// </summary>
        public VirtualMachine()
        {
            GuestState = new GuestState();
            PowerState = new VirtualMachineState();
        }

        // inventory
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public Guid UUID { get; set; }

        [DataMember]
        public string ManagedObjectID { get; set; }

        [DataMember]
        public int HostID { get; set; }

        [DataMember]
        public string HostManagedID { get; set; }

        [DataMember]
        public int? NodeID { get; set; }

        [DataMember]
        public string VMConfigFile { get; set; }

        /// <summary>
        /// Unlike the other lists on this class, this one has no initializer and stays null until
        /// assigned.
        /// </summary>
        [DataMember]
        public List<DatastoreUrl> DatastoreURLs { get; set; }

        [DataMember]
        public long? MemoryConfigured { get; set; }

        [DataMember]
        public long? MemoryShares { get; set; }

        [DataMember]
        public int? CPUShares { get; set; }

        [DataMember]
        public GuestState GuestState { get; set; }

        /// <summary>
        /// A single address kept apart from the IPAddresses list; each is set independently.
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }

        /// <summary>
        /// Starts empty rather than null, so code filling a new instance can add addresses without
        /// a null check. The setter accepts any list it is given.
        /// </summary>
        private List<string> ipAddresses = new List<string>();
        [DataMember]
        public List<string> IPAddresses
        {
            get { return ipAddresses; }
            set { ipAddresses = value; }
        }

        private List<string> macAddresses = new List<string>();
        [DataMember]
        public List<string> MACAddresses
        {
            get { return macAddresses; }
            set { macAddresses = value; }
        }

        [DataMember]
        public string LogDirectory { get; set; }

        [DataMember]
        public string GuestVmWareToolsVersion { get; set; }

        [DataMember]
        public string GuestVmWareToolsStatus { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string GuestName { get; set; }

        [DataMember]
        public string GuestFamily { get; set; }

        [DataMember]
        public string GuestDnsName { get; set; }

        [DataMember]
        public int? NicCount { get; set; }

        [DataMember]
        public int? VDisksCount { get; set; }

        [DataMember]
        public int? ProcessorCount { get; set; }

        [DataMember]
        public VirtualMachineState PowerState { get; set; }

        [DataMember]
        public int? ResourcePoolID { get; set; }

        [DataMember]
        public string ResourcePoolManagedID { get; set; }

        [DataMember]
        public DateTime? BootTime { get; set; }

        [DataMember]
        public string ConfigStatus { get; set; }

        [DataMember]
        public string OverallStatus { get; set; }

        [DataMember]
        public VimManagedStatus ManagedStatus { get; set; }

        /// <summary>
        /// Computed from GuestState on every read. It has no DataMember attribute, so it is left
        /// out of the serialized form and always reflects whichever GuestState object is current.
        /// </summary>
        public string DBGuestState
        {
            get { return GuestState.GetDatabaseValue(); }
        }

        /// <summary>
        /// Follows the same pattern as DBGuestState, derived from the current PowerState object.
        /// </summary>
        public string DBPowerState
        {
            get { return PowerState.GetDatabaseValue(); }
        }

        [DataMember]
        public bool IsNew { get; set; }

        [DataMember]
        public bool IsExist { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public double CpuSharesPercent { get; set; }

        private List<string> dataFilesPaths = new List<string>();
        [DataMember]
        public List<string> DataFilesPaths
        {
            get { return dataFilesPaths; }
            set { dataFilesPaths = value; }
        }

        private List<string> snapshotFilesPaths = new List<string>();
        [DataMember]
        public List<string> SnapshotFilesPaths
        {
            get { return snapshotFilesPaths; }
            set { snapshotFilesPaths = value; }
        }

        [DataMember]
        public string SwapFile { get; set; }

        // performance stats
        private MinMaxAvgValue networkUsageRate = new MinMaxAvgValue();
        /// <summary>
        /// This and the other field-backed statistics below start as fresh MinMaxAvgValue objects,
        /// so a new VirtualMachine can have them filled in without first creating the holder.
        /// </summary>
        [DataMember]
        public MinMaxAvgValue NetworkUsageRate
        {
            get { return networkUsageRate; }
            set { networkUsageRate = value; }
        }

        private MinMaxAvgValue networkTransmitRate = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue NetworkTransmitRate
        {
            get { return networkTransmitRate; }
            set { networkTransmitRate = value; }
        }

        private MinMaxAvgValue networkReceiveRate = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue NetworkReceiveRate
        {
            get { return networkReceiveRate; }
            set { networkReceiveRate = value; }
        }

        private MinMaxAvgValue cpuUsage = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue CpuUsage
        {
            get { return cpuUsage; }
            set { cpuUsage = value; }
        }

        private MinMaxAvgValue cpuUsageMhz = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue CpuUsageMHz
        {
            get { return cpuUsageMhz; }
            set { cpuUsageMhz = value; }
        }

        private MinMaxAvgValue memUsageMB = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue MemoryUsageMB
        {
            get { return memUsageMB; }
            set { memUsageMB = value; }
        }

        private MinMaxAvgValue memUsage = new MinMaxAvgValue();
        [DataMember]
        public MinMaxAvgValue MemoryUsage
        {
            get { return memUsage; }
            set { memUsage = value; }
        }

        [DataMember]
        public long? MemoryGranted { get; set; }

        /// <summary>
        /// The Name argument separates the wire name from the property name: this member is
        /// serialized as MemoryCurrentPressure. Renaming the C# property keeps the contract, but
        /// changing the Name string does not. The next three members follow the same scheme.
        /// </summary>
        [DataMember(Name = "MemoryCurrentPressure")]
        public double? MemoryPressure { get; set; }

        [DataMember(Name = "MemoryMinimum")]
        public long? MinimumMemory { get; set; }

        [DataMember(Name = "MemoryStartup")]
        public long? StartupMemory { get; set; }

        [DataMember(Name = "MemoryBufferSize")]
        public int? MemoryBuffer { get; set; }

        [DataMember]
        public string TriggeredAlarmDescription { get; set; }

        [DataMember]
        public string DatastoreIdentifier { get; set; }

        [DataMember]
        public string RelativePath { get; set; }

        [DataMember]
        public int IdentityModifyCount { get; set; }

        [DataMember]
        public double? CpuReady { get; set; }

        [DataMember]
        public double? SwappedMemoryUtilization { get; set; }

        [DataMember]
        public Double? BalloonMemload { get; set; }

        /// <summary>
        /// From here on, the MinMaxAvgValue statistics are auto-properties with no initializer.
        /// Unlike the field-backed ones above, they are null until assigned, so check them before
        /// reading their parts.
        /// </summary>
        [DataMember]
        public MinMaxAvgValue IOPSTotal { get; set; }

        [DataMember]
        public MinMaxAvgValue IOPSRead { get; set; }

        [DataMember]
        public MinMaxAvgValue IOPSWrite { get; set; }

        [DataMember]
        public MinMaxAvgValue LatencyTotal { get; set; }

        [DataMember]
        public MinMaxAvgValue LatencyRead { get; set; }

        [DataMember]
        public MinMaxAvgValue LatencyWrite { get; set; }

        [DataMember]
        public long? SnapshotStorageSize { get; set; }

        [DataMember]
        public MinMaxAvgValue ConsumedMemoryLoad { get; set; }

        [DataMember]
        public MinMaxAvgValue ConsumedPercentMemoryLoad { get; set; }

        [DataMember]
        public double? CpuLoadSumPeak { get; set; }

        [DataMember]
        public DateTime? LastActivityDate { get; set; }

        [DataMember]
        public long? TotalStorageSize { get; set; }

        [DataMember]
        public long? TotalStorageSizeUsed { get; set; }

        // VolumeSummary
        [DataMember]
        public long? VolumeSummaryCapacity { get; set; }

        [DataMember]
        public long? VolumeSummaryFreeSpace { get; set; }

        [DataMember]
        public DateTime? VolumeSummaryCapacityDepletionDate { get; set; }


        [DataMember]
        public bool? DynamicMemoryEnabled { get; set; }

        [DataMember]
        public double? CpuCostop { get; set; }

        [DataMember]
        public MinMaxAvgValue CpuLatency { get; set; }

        [DataMember]
        public MinMaxAvgValue CpuDemandMHz { get; set; }

        [DataMember]
        public MinMaxAvgValue CpuMaxLimited { get; set; }

        [DataMember]
        public MinMaxAvgValue CpuSwapWait { get; set; }

        [DataMember]
        public MinMaxAvgValue CpuUsed { get; set; }

        [DataMember]
        public int? SnapshotSummaryCount { get; set; }

        [DataMember]
        public DateTime? DateCreated { get; set; }

        [DataMember]
        public DateTime? OldestSnapshotDate { get; set; }

        [DataMember]
        public double? HeartBeat { get; set; }

        [DataMember]
        public DateTime? SnapshotDateModified { get; set; }

        [DataMember]
        public long? MemoryAllocationLimit { get; set; }

        [DataMember]
        public DateTime? VirtualDiskDateModified { get; set; }

        private List<string> datastoreIdentifiers = new List<string>();
        /// <summary>
        /// Plain string identifiers, held alongside the single DatastoreIdentifier string and the
        /// VirtualMachineDatastores list; each is set independently of the others.
        /// </summary>
        [DataMember]
        public List<string> DataStoreIdentifiers
        {
            get { return datastoreIdentifiers; }
            set { datastoreIdentifiers = value; }
        }

        private List<VirtualMachineDatastore> virtualMachineDatastores = new List<VirtualMachineDatastore>();
        [DataMember]
        public List<VirtualMachineDatastore> VirtualMachineDatastores
        {
            get { return virtualMachineDatastores; }
            set { virtualMachineDatastores = value; }
        }

        private List<Volume> volumes = new List<Volume>();
        [DataMember]
        public List<Volume> Volumes
        {
            get { return volumes; }
            set { volumes = value; }
        }

        private List<VirtualDisk> virtualDisks = new List<VirtualDisk>();
        [DataMember]
        public List<VirtualDisk> VirtualDisks
        {
            get { return virtualDisks; }
            set { virtualDisks = value; }
        }

        private List<VirtualMediaDevice> virtualMediaDevices = new List<VirtualMediaDevice>();
        [DataMember]
        public List<VirtualMediaDevice> VirtualMediaDevices
        {
            get { return virtualMediaDevices; }
            set { virtualMediaDevices = value; }
        }

        private List<SnapshotSummary> snapshotSummaries = new List<SnapshotSummary>();
        /// <summary>
        /// SnapshotSummaryCount is a separate member and is not derived from this list's size, so
        /// whoever fills the object must set both.
        /// </summary>
        [DataMember]
        public List<SnapshotSummary> SnapshotSummaries
        {
            get { return snapshotSummaries; }
            set { snapshotSummaries = value; }
        }

        [DataMember]
        public PollStatus PollStatus { get; set; }

        /// <summary>
        /// Null strings concatenate as empty. Name "web01" with ManagedObjectID "vm-42" gives
        /// "web01 (MOID: vm-42)", and a null name gives " (MOID: vm-42)".
        /// </summary>
        public override string ToString()
        {
            return Name + " (MOID: " + ManagedObjectID + ")";
        }
    }
}
