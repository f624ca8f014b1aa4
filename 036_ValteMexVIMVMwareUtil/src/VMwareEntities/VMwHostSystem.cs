/*
 * Describes one ESX host for VMwareResultHelper.ProceedVMwObject, which creates it with new T(),
 * sets ObjectID and fills each writable property from the raw value named in its PropertyName
 * attribute. Most properties come from the host's summary, hardware, config and runtime paths. The
 * last six are named after performance counters and hold MinMaxAvgValue results instead. A missing
 * property or counter leaves the default in place. A value that fails to convert is logged and
 * skipped, and the rest of the host is still filled.
 */
using ValteMex.VIM.Common;
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("HostSystem")]
    public class VMwHostSystem : VMwManagedEntity
    {
        /// <summary>
        /// Gives every counter property an empty value up front, because SetCounterValue leaves the
        /// property untouched when the host reports no value for that counter, so readers never see
        /// null there.
        /// </summary>
        public VMwHostSystem()
        {
            NetworkUsageRate = new MinMaxAvgValue();
            NetworkTransmitRate = new MinMaxAvgValue();
            NetworkReceiveRate = new MinMaxAvgValue();
            CpuLoad = new MinMaxAvgValue();
            CpuUsageMhz = new MinMaxAvgValue();
            MemUsage = new MinMaxAvgValue();
        }

        [PropertyName("configStatus")]
        public ManagedEntityStatus ConfigStatus { get; set; }

        [PropertyName("overallStatus")]
        public ManagedEntityStatus OverallStatus { get; set; }

        [PropertyName("summary.config.name")]
        public string HostName { get; set; }

        [PropertyName("summary.config.product.name")]
        public string ProductName { get; set; }

        [PropertyName("summary.config.product.version")]
        public string ProductVersion { get; set; }

        [PropertyName("summary.config.product.build")]
        public string Build { get; set; }

        [PropertyName("summary.managementServerIp")]
        public string ManagementServerIp { get; set; }

        [PropertyName("summary.hardware.model")]
        public string Model { get; set; }

        [PropertyName("summary.hardware.vendor")]
        public string Vendor { get; set; }

        [PropertyName("summary.hardware.cpuModel")]
        public string ProcessorType { get; set; }

        /// <summary>
        /// The raw value goes through Convert.ChangeType; a core count above 32767 would overflow
        /// short, and that error is logged while CpuCoreCount stays 0.
        /// </summary>
        [PropertyName("summary.hardware.numCpuCores")]
        public short CpuCoreCount { get; set; }

        [PropertyName("summary.hardware.numCpuPkgs")]
        public short CpuPkgCount { get; set; }

        [PropertyName("summary.hardware.cpuMhz")]
        public int CpuMhz { get; set; }

        [PropertyName("summary.hardware.numNics")]
        public int NICCount { get; set; }

        [PropertyName("summary.hardware.memorySize")]
        public long MemorySize { get; set; }

        [PropertyName("hardware.systemInfo.serialNumber", VmwareApiVersion.Newer)]
        public string BiosSerial { get; set; }

        [PropertyName("config.network.dnsConfig.hostName")]
        public string DNSHostName { get; set; }

        [PropertyName("config.network.dnsConfig.domainName")]
        public string DNSDomainName { get; set; }

        /// <summary>
        /// Enum properties are set directly when the value already has the enum type; otherwise
        /// they are parsed from its text, ignoring case.
        /// </summary>
        [PropertyName("runtime.connectionState")]
        public HostSystemConnectionState ConnectionState { get; set; }

        [PropertyName("runtime.powerState")]
        public HostSystemPowerState PowerState { get; set; }

        /// <summary>
        /// Array properties take the value only when it already has the array type; ChangeType
        /// cannot turn another object into an array, so such a mismatch is logged and the property
        /// stays null.
        /// </summary>
        [PropertyName("config.storageDevice.hostBusAdapter")]
        public HostHostBusAdapter[] HostBusAdapters { get; set; }

        [PropertyName("config.network.pnic")]
        public PhysicalNic[] Pnic { get; set; }

        [PropertyName("config.network.vnic")]
        public HostVirtualNic[] Vnic { get; set; }

        [PropertyName("config.network.consoleVnic")]
        public HostVirtualNic[] ConsoleVnic { get; set; }

        [PropertyName("config.network.portgroup")]
        public HostPortGroup[] Portgroup { get; set; }

        [PropertyName("net.usage.average", true)]
        public MinMaxAvgValue NetworkUsageRate { get; set; }

        [PropertyName("net.transmitted.average", true)]
        public MinMaxAvgValue NetworkTransmitRate { get; set; }

        [PropertyName("net.received.average", true)]
        public MinMaxAvgValue NetworkReceiveRate { get; set; }

        [PropertyName("cpu.usage.average", true)]
        public MinMaxAvgValue CpuLoad { get; set; }

        [PropertyName("cpu.usagemhz.average", true)]
        public MinMaxAvgValue CpuUsageMhz { get; set; }

        [PropertyName("mem.usage.average", true)]
        public MinMaxAvgValue MemUsage { get; set; }
    }
}
