/*
 * Describes one virtual machine: configuration, hardware, placement on host, resource pool and
 * datastores, guest information, and six performance counters. VMwareResultHelper creates it, sets
 * ObjectID and fills each property from the path in its PropertyName attribute. Missing paths keep
 * their defaults, and conversion errors are logged per property.
 */
using System;
using ValteMex.VIM.Common;
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("VirtualMachine")]
    public class VMwVirtualMachine : VMwManagedEntity
    {
        /// <summary>
        /// The counter properties start as empty values so they are never null; SetCounterValue
        /// replaces one only when the machine reports a value for that counter.
        /// </summary>
        public VMwVirtualMachine()
        {
            NetworkUsageRate = new MinMaxAvgValue();
            NetworkTransmitRate = new MinMaxAvgValue();
            NetworkReceiveRate = new MinMaxAvgValue();
            CpuUsage = new MinMaxAvgValue();
            CpuUsageMHz = new MinMaxAvgValue();
            MemoryUsage = new MinMaxAvgValue();
        }

        [PropertyName("configStatus")]
        public ManagedEntityStatus ConfigStatus { get; set; }

        [PropertyName("overallStatus")]
        public ManagedEntityStatus OverallStatus { get; set; }

        [PropertyName("config.uuid")]
        public string UUID { get; set; }

        [PropertyName("config.files.vmPathName")]
        public string ConfigFile { get; set; }

        [PropertyName("config.files.logDirectory")]
        public string LogDirectory { get; set; }

        [PropertyName("config.datastoreUrl")]
        public VirtualMachineConfigInfoDatastoreUrlPair[] DataStoresUrl { get; set; }

        [PropertyName("config.hardware.numCPU")]
        public int CpuCount { get; set; }

        [PropertyName("config.hardware.memoryMB")]
        public int MemorySizeMB { get; set; }

        [PropertyName("config.hardware.device")]
        public VirtualDevice[] Devices { get; set; }

        /// <summary>
        /// Nullable ints keep null when the path is absent, unlike CpuCount and MemorySizeMB, which
        /// stay 0; ConvertValue converts into the underlying int.
        /// </summary>
        [PropertyName("config.cpuAllocation.shares.shares")]
        public int? CpuSharesMhz { get; set; }

        [PropertyName("summary.quickStats.hostMemoryUsage")]
        public int? HostMemoryUsageMB { get; set; }

        [PropertyName("summary.config.numEthernetCards")]
        public int? NicCount { get; set; }

        [PropertyName("summary.config.numVirtualDisks")]
        public int? VDisksCount { get; set; }

        [PropertyName("runtime.powerState")]
        public VirtualMachinePowerState PowerState { get; set; }

        /// <summary>
        /// Stays null when the server sends no boot time; a value of another type is converted to
        /// DateTime first.
        /// </summary>
        [PropertyName("runtime.bootTime")]
        public DateTime? BootTime { get; set; }

        /// <summary>
        /// Kept as raw managed object references; they are assigned only when the raw value already
        /// has that type, since ChangeType cannot build one.
        /// </summary>
        [PropertyName("runtime.host")]
        public ManagedObjectReference Host { get; set; }

        [PropertyName("resourcePool")]
        public ManagedObjectReference ResourcePool { get; set; }

        [PropertyName("datastore")]
        public ManagedObjectReference[] DataStore { get; set; }

        /// <summary>
        /// Guest fields are plain strings taken as sent; when the raw value is not a string,
        /// Convert.ChangeType turns it into text using the invariant culture.
        /// </summary>
        [PropertyName("guest.guestState")]
        public string GuestState { get; set; }

        [PropertyName("guest.ipAddress")]
        public string IPAddress { get; set; }

        [PropertyName("guest.hostName")]
        public string GuestDnsName { get; set; }

        [PropertyName("guest.guestFullName")]
        public string GuestOS { get; set; }

        [PropertyName("guest.guestFamily")]
        public string GuestFamily { get; set; }

        [PropertyName("guest.toolsVersion")]
        public string GuestToolsVersion { get; set; }

        /// <summary>
        /// The tools status is parsed case-insensitively from text when the raw value is not
        /// already the enum.
        /// </summary>
        [PropertyName("guest.toolsStatus")]
        public VirtualMachineToolsStatus GuestToolsStatus { get; set; }

        [PropertyName("guest.net")]
        public GuestNicInfo[] NetworkInfo { get; set; }

        [PropertyName("net.usage.average", true)]
        public MinMaxAvgValue NetworkUsageRate { get; set; }

        [PropertyName("net.transmitted.average", true)]
        public MinMaxAvgValue NetworkTransmitRate { get; set; }

        [PropertyName("net.received.average", true)]
        public MinMaxAvgValue NetworkReceiveRate { get; set; }

        [PropertyName("cpu.usage.average", true)]
        public MinMaxAvgValue CpuUsage { get; set; }

        [PropertyName("cpu.usagemhz.average", true)]
        public MinMaxAvgValue CpuUsageMHz { get; set; }

        [PropertyName("mem.usage.average", true)]
        public MinMaxAvgValue MemoryUsage { get; set; }
    }
}
