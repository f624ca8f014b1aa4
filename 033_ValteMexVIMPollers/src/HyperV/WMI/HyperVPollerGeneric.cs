/*
 * Polls a Hyper-V host over WMI, filling a host record with hardware, OS, CPU, memory and network
 * figures, and a list of virtual machines with power and guest state, IP and MAC addresses,
 * summary figures and network rates. DoPoll opens one connection and first calls DetermineVersion,
 * which sets VirtualizationV2Supported and so picks the namespace that every later virtualization
 * query and the V1/V2 branches use. The host fill methods then run in a fixed order on that
 * connection, and FillHostAndVirtualMachinesInfo opens a second connection in the virtualization
 * namespace to find the host record and build the VMs. A failed outcome from that step makes
 * DoPoll return before VM network statistics are gathered. DoInventory takes a separate path that
 * only collects a flat list of guest IP addresses, filtered by the configured IgnoredIpAddrRegex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using log4net;
using ValteMex.Common;
using ValteMex.Net.WMI;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Extensions;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Pollers.HyperV.Results;
using ValteMex.VIM.Pollers.HyperV.Settings;
using ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2;
using ValteMex.VIM.Strings;

namespace ValteMex.VIM.Pollers.HyperV.WMI
{
    /// <summary>
    /// Host and VM state from one poll lives in the HyperVPollerResult built in DoPoll; the only
    /// state kept on the instance is the VirtualizationV2Supported flag.
    /// </summary>
    public class HyperVPollerGeneric : HyperVPollerBase
    {
        #region Fields

        /// <summary>
        /// Key under which the polled node id is placed in log4net's ThreadContext for the length
        /// of a poll.
        /// </summary>
        private const string NodeIdPropertyName = "NodeId";
        private const string VirtualizationV1Namespace = @"root\virtualization";
        private const string VirtualizationV2Namespace = @"root\virtualization\v2";

        private static readonly Version VirtualizationV2MinOSVersion = new Version(6, 3, 0, 0);

        /// <summary>
        /// Captures the 8-4-4-4-12 identifier that follows the "Microsoft:GuestNetwork\" prefix of
        /// an adapter InstanceID; that identifier is matched against VM ManagedObjectIDs. [\w] also
        /// accepts underscores and non-hex letters, so the pattern checks only the shape, not the
        /// digits.
        /// </summary>
        private static readonly Regex GuestNetworkAdapterConfigurationIdRegex =
            new Regex(@"^Microsoft:GuestNetwork\\(?<moid>[\w]{8}-[\w]{4}-[\w]{4}-[\w]{4}-[\w]{12})",
                      RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        #endregion

        #region Fields

        public static readonly string PollerType = "N.HyperV.WMI.Generic";
        /// <summary>
        /// Read once, when the type is initialised. An empty value disables filtering in
        /// FilterVmIpAddress; the same string is also passed to ChooseBestAddress when a VM's
        /// primary address is picked.
        /// </summary>
        protected static readonly string IgnoredIpAddrRegex = ConfigSettingHelper.GetString("IgnoredIpAddrRegex", string.Empty);

        #endregion

        #region Properties

        /// <summary>
        /// Set to true only by DetermineVersion; nothing in this class sets it back to false.
        /// </summary>
        protected virtual bool VirtualizationV2Supported { get; set; }

        /// <summary>
        /// Resolves to the v1 namespace until DetermineVersion has run on a host with a new enough
        /// OS, so any virtualization query built before that goes to v1.
        /// </summary>
        protected virtual string VirtualizationNamespace
            => !VirtualizationV2Supported
                   ? VirtualizationV1Namespace
                   : VirtualizationV2Namespace;

        #endregion

        #region Constructors

        public HyperVPollerGeneric()
            : base(PollerType)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Gathers host figures in a fixed order on one connection, then host and VM inventory,
        /// then VM network statistics. WMI exceptions are rethrown to the caller after logging, any
        /// other exception yields a Failed result, and the finally block always runs, even on the
        /// early return.
        /// </summary>
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPollDetails(LoggingPhase.Start);

            var hyperVPollerResult = new HyperVPollerResult();
            var hostResult = hyperVPollerResult.HyperVHost;
            var settings = (HyperVPollerSettings)pollerSettings;

            // Every log line written during this poll on this thread carries the node id, until
            // the finally block removes it.
            ThreadContext.Properties[NodeIdPropertyName] = settings.NodeId;

            hyperVPollerResult.PollingTaskTypeId = settings.PollingTaskTypeId;

            try
            {
                hostResult.IPAddress = Settings.TargetIP.ToString();
                hostResult.ManagedStatus = VimManagedStatus.Unknown;
                hostResult.PollingMethod = HostPollingMethod.HyperV;

                // A null query gives a request used only to open the default connection; each fill
                // method then builds its own request for its own query.
                var request = CreateWmiRequest(null);

                using (var connection = Manager.OpenConnection(request))
                {
                    // Must run before anything that reads VirtualizationNamespace or
                    // VirtualizationV2Supported; otherwise the v1 namespace and v1 parsing would
                    // be used on every host.
                    DetermineVersion(connection);

                    // FillHostComputerSystemInfo has to come before FillHostOperatingSystemInfo,
                    // because the latter only uses CSName as the host name when the DNS host name
                    // came back empty.
                    FillHostComputerSystemInfo(connection, hostResult);
                    FillHostComputerSystemProductInfo(connection, hostResult);
                    FillHostOperatingSystemInfo(connection, hostResult);
                    FillHostProcessorInfo(connection, hostResult);
                    FillHostProcessorStatistics(connection, hostResult);
                    FillHostNetworkStatistics(connection, hostResult);

                    // Opens its own virtualization-namespace connection. It marks the result
                    // Failed when no management service or no host record is found; VMs added
                    // before the host check still stay in the list.
                    FillHostAndVirtualMachinesInfo(hyperVPollerResult);

                    // Returning here skips VM network statistics and the VmCount and
                    // VmRunningCount totals, and leaves the outcome Failed. The finally block
                    // still logs and compresses the result.
                    if (hyperVPollerResult.Outcome == ResultState.Failed) return hyperVPollerResult; // the WMI call for getting the host is failed, in that case we need to stop here

                    FillVirtualMachinesStatistics(connection, hyperVPollerResult.VirtualMachines);
                }

                hostResult.VmCount = hyperVPollerResult.VirtualMachines.Count;
                // Counts only VMs whose power state maps to PoweredOn. For example, five VMs with
                // three powered on give VmCount 5 and VmRunningCount 3.
                hostResult.VmRunningCount = hyperVPollerResult.VirtualMachines.Count(vm => vm.PowerState.StateType == VirtualMachineStateType.PoweredOn);

                hyperVPollerResult.Outcome = ResultState.Success;
            }
            catch (WmiExceptionBase ex)
            {
                // WMI failures propagate so the caller can handle them; the finally block still
                // runs before the exception leaves the method.
                log.Debug("Hyper-V poller: WMI error detected:", ex);

                throw;
            }
            catch (Exception exception)
            {
                // Any other failure is absorbed: the partially filled result goes back to the
                // caller with a Failed outcome.
                hyperVPollerResult.Outcome = ResultState.Failed;
                log.Error("HyperVPollerGeneric.DoPoll(...) encountered an error.", exception);
            }
            finally
            {
                // Per-host and per-VM detail is logged only at verbose level, because it writes
                // one entry per VM.
                if (log.IsVerboseEnabled)
                {
                    LogPollDetails(LoggingPhase.OneTime, hyperVPollerResult.HyperVHost);

                    foreach (var virtualMachine in hyperVPollerResult.VirtualMachines) LogPollDetails(LoggingPhase.OneTime, virtualMachine);
                }

                LogPollDetails(LoggingPhase.End, hyperVPollerResult);

                ThreadContext.Properties.Remove(NodeIdPropertyName);
                
                // Compress is the last step on every path, including the one where an exception is
                // rethrown.
                hyperVPollerResult.Compress();
            }

            return hyperVPollerResult;
        }

        /// <summary>
        /// With no connection passed, as from DoInventory, the method opens a default connection
        /// and disposes of it itself; a connection passed in stays owned by the caller.
        /// </summary>
        private void DetermineVersion(WmiConnection connection = null)
        {
            // If connection was not passed, we have opened it, and we have to dispose of it.
            var disposeConnection = false;
            if (connection is null)
            {
                disposeConnection = true;
                var request = CreateWmiRequest(null);
                connection = Manager.OpenConnection(request);
            }

            try
            {
                var version = GetOSVersion(connection);

                // Version compares component by component, so 6.3.9600.0 and 10.0.17763.0 both
                // select v2, and 6.2.9200.0 keeps v1.
                if (version >= VirtualizationV2MinOSVersion)
                {
                    VirtualizationV2Supported = true;

                    log.DebugFormat("OS version is {0}, using \\root\\virtualization\\v2 namespace", version);
                }
                else
                {
                    log.DebugFormat("OS version is {0}, using \\root\\virtualization namespace", version);
                }
            }
            finally
            {
                // Disposes only the connection this method opened, whether or not the query threw.
                if (disposeConnection) connection.Dispose();
            }
        }

        /// <summary>
        /// Reads the Version string from the first Win32_OperatingSystem row only; with no row, the
        /// empty string fails to parse.
        /// </summary>
        protected virtual Version GetOSVersion(WmiConnection cimv2Connection)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("win32_OperatingSystem",
                                                       new[] { Win32OperatingSystemProperties.Version.ToString() });
            var request = CreateWmiRequest(query);

            string version = string.Empty;

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    version =
                        reader.ReadValue<string>(Win32OperatingSystemProperties.Version.ToString());
                    break;
                }
            }

            LogPollDetails(LoggingPhase.End);

            if (!Version.TryParse(version, out var tmpVersion))
            {
                tmpVersion = new Version(0, 0, 0, 0);
                log.WarnFormat("Unable to parse OS version ({0}).", version);
            }

            return tmpVersion;
        }

        /// <summary>
        /// Takes the host name, model and vendor from the first win32_ComputerSystem row; later
        /// rows are ignored.
        /// </summary>
        protected virtual void FillHostComputerSystemInfo(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("win32_ComputerSystem",
                                                       Enum.GetNames(typeof(Win32ComputerSystemProperties)));
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    hostResult.HostName = reader.ReadValue<string>(Win32ComputerSystemProperties.DNShostname.ToString());
                    hostResult.Model = reader.ReadValue<string>(Win32ComputerSystemProperties.Model.ToString());
                    hostResult.Vendor = reader.ReadValue<string>(Win32ComputerSystemProperties.Manufacturer.ToString());

                    break;
                }
            }

            LogPollDetails(LoggingPhase.End, hostResult);
        }

        /// <summary>
        /// Stores the product UUID from the first row as the host's BiosSerial.
        /// </summary>
        protected virtual void FillHostComputerSystemProductInfo(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("win32_ComputerSystemProduct",
                                                       Enum.GetNames(typeof(Win32ComputerSystemProductProperties))
                                                   );
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    hostResult.BiosSerial = reader.ReadValue<string>(Win32ComputerSystemProductProperties.UUID.ToString());

                    break;
                }
            }

            LogPollDetails(LoggingPhase.End);
        }

        /// <summary>
        /// Takes the OS caption, physical memory figures and system directory from the first OS
        /// row, then uses the directory to read the file version of vmms.exe from CIM_DataFile.
        /// </summary>
        protected virtual void FillHostOperatingSystemInfo(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            string systemDirPath = null;

            var query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem",
                                                       Enum.GetNames(typeof(Win32OperatingSystemProperties)));
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    // A fallback that applies only when FillHostComputerSystemInfo left the host
                    // name null or empty.
                    if (string.IsNullOrEmpty(hostResult.HostName))
                    {
                        hostResult.HostName = reader.ReadValue<string>(Win32OperatingSystemProperties.CSName.ToString());
                    }

                    hostResult.VMwareProductName = reader.ReadValue<string>(Win32OperatingSystemProperties.Caption.ToString());
                    // WMI reports both memory sizes in kilobytes, so they are multiplied by 1024
                    // to get bytes. For example, 8388608 KB becomes 8589934592 bytes.
                    hostResult.MemorySize = (long)reader.ReadValue<ulong>(Win32OperatingSystemProperties.TotalVisibleMemorySize.ToString()) * 1024L;

                    var freeMemory = (long)reader.ReadValue<ulong>(Win32OperatingSystemProperties.FreePhysicalMemory.ToString()) * 1024L;
                    var totalUsedMemory = hostResult.MemorySize - freeMemory;

                    // Used memory in MB, stored as Avg, Max and Min of one sample. With 8388608 KB
                    // total and 2097152 KB free, used is 6442450944 bytes, or 6144 MB.
                    hostResult.MemUsageMB.Avg = hostResult.MemUsageMB.Max = hostResult.MemUsageMB.Min = totalUsedMemory / Math.Pow(1024d, 2);

                    // Fraction of memory in use, stored as a percentage; the same example gives
                    // 6144 / 8192 = 0.75, or 75.
                    var memoryUtilization = (double)totalUsedMemory / hostResult.MemorySize;
                    hostResult.MemUsage.Avg = hostResult.MemUsage.Max = hostResult.MemUsage.Min = memoryUtilization * 100;

                    systemDirPath = reader.ReadValue<string>(Win32OperatingSystemProperties.SystemDirectory.ToString());

                    break;
                }
            }

            LogPollDetails(LoggingPhase.OneTime, hostResult);

            // The product version is looked up only when the OS query returned a system directory;
            // otherwise VMwareProductVersion keeps its earlier value.
            if (!string.IsNullOrEmpty(systemDirPath))
            {
                var vmmsProductName = "vmms.exe";
                query = WmiQueryBuilder.GetSelectQuery("CIM_DataFile",
                                                       Enum.GetNames(typeof(CIMDataFile)));
                // Builds a full file path such as "<SystemDirectory>\vmms.exe" and uses it as a
                // name filter; only the first matching file's Version is read.
                WmiQueryBuilder.AddCondition(query,
                                             $"name = '{systemDirPath}\\{vmmsProductName}'",
                                             WmiQueryBuilder.WQLConditionType.And);
                request = CreateWmiRequest(query);

                using (var reader = Manager.Query(request, cimv2Connection))
                {
                    while (reader.Read())
                    {
                        hostResult.VMwareProductVersion = reader.ReadValue<string>(CIMDataFile.Version.ToString());
                        break;
                    }
                }
            }

            LogPollDetails(LoggingPhase.End, hostResult);
        }

        /// <summary>
        /// Reads every processor row. The last row's name becomes ProcessorType, and clock speed
        /// and core counts are summed across all sockets.
        /// </summary>
        protected virtual void FillHostProcessorInfo(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("Win32_Processor",
                                                       Enum.GetNames(typeof(Win32Processor)));
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                var processorType   = string.Empty;
                var totalProcessorSpeed = 0U;
                var totalProcessorCoreCount = 0U;
                var totalProcessorCount = 0;

                while (reader.Read())
                {
                    // Each row overwrites the previous one, so with mixed processors only the last
                    // name is kept.
                    processorType = reader.ReadValue<string>(Win32Processor.Name.ToString());
                    totalProcessorSpeed += reader.ReadValue<uint>(Win32Processor.CurrentClockSpeed.ToString());
                    totalProcessorCoreCount += reader.ReadValue<uint>(Win32Processor.NumberOfCores.ToString());
                    totalProcessorCount++;
                }

                hostResult.ProcessorType = processorType;
                // Average clock speed across sockets, using integer division; 2400 and 2600 MHz
                // give 5000 / 2 = 2500. With no rows the result is 0, so nothing is divided by
                // zero.
                hostResult.CpuMhz = totalProcessorCount > 0 ? (int)totalProcessorSpeed / totalProcessorCount : 0;
                hostResult.CpuCoreCount = (int) totalProcessorCoreCount;
                hostResult.CpuPkgCount = totalProcessorCount;
            }

            LogPollDetails(LoggingPhase.End, hostResult);
        }

        /// <summary>
        /// Reads overall CPU load from the formatted performance counter, one sample stored as Avg,
        /// Max and Min.
        /// </summary>
        protected virtual void FillHostProcessorStatistics(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_PerfOS_Processor",
                                                       Enum.GetNames(typeof(Win32PerfFormattedDataPerfOSProcessor)));

            // Restricts the counter to the aggregate "_Total" instance rather than one row per
            // logical processor.
            WmiQueryBuilder.AddCondition(query, "Name = '_Total'", WmiQueryBuilder.WQLConditionType.And);
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    var tempLoad =
                        reader.ReadValue<ulong>(Win32PerfFormattedDataPerfOSProcessor.PercentProcessorTime.ToString());
                    hostResult.CpuLoad.Avg = hostResult.CpuLoad.Max = hostResult.CpuLoad.Min = tempLoad;

                    break;
                }
            }

            LogPollDetails(LoggingPhase.End, hostResult);
        }

        /// <summary>
        /// Checks for a Win32_ServerFeature row with ID 20 named "Hyper-V". Per the note above, the
        /// flag is also set on machines that have only the management tools, so a true result does
        /// not prove the role is installed.
        /// </summary>
        protected override bool IsHyperVSupported()
        {
            try
            {
                // This flag, Hyper-V, is set for computers that are running Windows Server 2012 R2 and Windows Server 2012 with the Hyper-V role installed.

                // This flag also is set for computers that are running Windows 8.1, Windows 8, Windows Server 2012 R2, and Windows Server 2012,
                // but the Hyper-V role is not installed and only the Hyper-V management tools are available.

                var query = WmiQueryBuilder.GetSelectQuery("Win32_ServerFeature",
                                                           new[] { Win32ServerFeature.Name.ToString() }
                                                       );
                WmiQueryBuilder.AddCondition(query, "ID = 20", WmiQueryBuilder.WQLConditionType.And);

                var request = CreateWmiRequest(query);

                var result = GetWmiResult<string>(request, Win32ServerFeature.Name.ToString());

                // The name is compared ignoring case, and an absent or null result gives false.
                return "Hyper-V".Equals(result, StringComparison.OrdinalIgnoreCase);
            }
            catch (WmiResponseException ex)
            {
                // Only WmiResponseException is mapped to false; any other exception leaves the
                // method.
                log.Warn("Unable to check Hyper-V support.", ex);

                // We ignore exception while checking of hyper-V support.
                return false;
            }
        }

        /// <summary>
        /// Settings are validated before the try block, so a validation failure propagates instead
        /// of becoming a Failed inventory result.
        /// </summary>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            SettingsHelper.ValidateInventorySettings<HyperVInventorySettings>(inventorySettings);

            var result = new HyperVInventoryResult();

            try
            {
                // Called with no connection, so the version check opens and closes its own
                // connection; it must run before GetVirtualMachinesIpAddresses picks the V1 or V2
                // source.
                DetermineVersion();

                IEnumerable<string> ipAddresses = GetVirtualMachinesIpAddresses();
                // The filter is lazy when a regex is set, so matching runs when the caller
                // enumerates IpAdresses, not here.
                result.IpAdresses = FilterVmIpAddress(ipAddresses, IgnoredIpAddrRegex);

                result.IsSupported = true;
                result.Outcome = ResultState.Success;
            }
            catch (Exception exception)
            {
                result.IsSupported = false;
                result.Outcome = ResultState.Failed;
                // Every failure is reported with error code 1 and the exception message, and
                // IsSupported is set to false.
                result.Error = new ResultError(1u, exception.Message);
            }

            return result;
        }

        private static IEnumerable<string> FilterVmIpAddress(IEnumerable<string> ipAddresses, string ignoredIpRegexString)
        {
            Regex ignoredIpRegex = null;
            if (!string.IsNullOrEmpty(ignoredIpRegexString))
            {
                try
                {
                    ignoredIpRegex = new Regex(ignoredIpRegexString);
                }
                catch (Exception ex)
                {
                    // An invalid pattern is logged and then treated as if no pattern were
                    // configured.
                    log.Error($"Invalid IgnoredIpAddrRegex in config: {ignoredIpRegexString}", ex);
                }
            }

            return ignoredIpRegex is null
                   ? ipAddresses
                   : ipAddresses.Where(item => !string.IsNullOrEmpty(item) && !ignoredIpRegex.IsMatch(item));
        }

        protected override PollerResultBase CreateResultInstance() => new HyperVPollerResult();
        
        /// <summary>
        /// Sums byte rates over every network interface row, converting to KB per second, then adds
        /// up link speeds of connected physical adapters to get capacity and utilization.
        /// </summary>
        protected virtual void FillHostNetworkStatistics(WmiConnection cimv2Connection, Host hostResult)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_Tcpip_NetworkInterface",
                                                       Enum.GetNames(typeof(Win32PerfFormattedDataTcpipNetworkInterface)));
            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    // Each interface adds its bytes-per-second divided by 1024 to the running
                    // total. Avg, Max and Min all receive the same sum, starting from whatever
                    // values the host record already holds.
                    double valueInKb = reader.ReadValue<ulong>(Win32PerfFormattedDataTcpipNetworkInterface.BytesTotalPersec.ToString());
                    valueInKb /= 1024d;

                    hostResult.NetworkUsageRate.Avg += valueInKb;
                    hostResult.NetworkUsageRate.Max += valueInKb;
                    hostResult.NetworkUsageRate.Min += valueInKb;

                    valueInKb = reader.ReadValue<ulong>(Win32PerfFormattedDataTcpipNetworkInterface.BytesSentPersec.ToString());
                    valueInKb /= 1024d;

                    hostResult.NetworkTransmitRate.Avg += valueInKb;
                    hostResult.NetworkTransmitRate.Max += valueInKb;
                    hostResult.NetworkTransmitRate.Min += valueInKb;

                    valueInKb = reader.ReadValue<ulong>(Win32PerfFormattedDataTcpipNetworkInterface.BytesReceivedPersec.ToString());
                    valueInKb /= 1024d;

                    hostResult.NetworkReceiveRate.Avg += valueInKb;
                    hostResult.NetworkReceiveRate.Max += valueInKb;
                    hostResult.NetworkReceiveRate.Min += valueInKb;
                }
            }

            LogPollDetails(LoggingPhase.OneTime, "query for Win32_PerfFormattedData_Tcpip_NetworkInterface finished", hostResult);

            // Only physical, enabled adapters whose NetConnectionStatus is 2 count toward
            // capacity.
            query = WmiQueryBuilder.GetSelectQuery("Win32_NetworkAdapter ",
                                                   new[] { Win32NetworkAdapter.Speed.ToString() });
            WmiQueryBuilder.AddCondition(query,
                                         "PhysicalAdapter=true and NetEnabled=true and NetConnectionStatus=2",
                                         WmiQueryBuilder.WQLConditionType.And);

            request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                while (reader.Read())
                {
                    // Speed is divided by 1024, and the sum over adapters becomes
                    // NetworkCapacityKbps.
                    var speedKbps = (int)(reader.ReadNullableValue<ulong>(Win32NetworkAdapter.Speed.ToString()) / 1024);

                    hostResult.NetworkCapacityKbps += speedKbps;
                }
            }

            // Utilization is computed only when some capacity was found, so it is never divided by
            // zero. For example, a usage rate of 100 against a capacity of 10000 gives 1 percent.
            if (hostResult.NetworkCapacityKbps > 0)
            {
                hostResult.NetworkUtilization.Avg = (hostResult.NetworkUsageRate.Avg / hostResult.NetworkCapacityKbps) * 100;
                hostResult.NetworkUtilization.Max = (hostResult.NetworkUsageRate.Max / hostResult.NetworkCapacityKbps) * 100;
                hostResult.NetworkUtilization.Min = (hostResult.NetworkUsageRate.Min / hostResult.NetworkCapacityKbps) * 100;
            }

            LogPollDetails(LoggingPhase.End, hostResult);
        }

        /// <summary>
        /// Reads every Msvm_ComputerSystem instance in the virtualization namespace. The row whose
        /// Name equals its ElementName is the host; every other named row becomes a VM. Exchange
        /// items, IPs and MACs are then added to those VMs on the same connection.
        /// </summary>
        protected virtual void FillHostAndVirtualMachinesInfo(HyperVPollerResult hyperVPollerResult)
        {
            LogPollDetails(LoggingPhase.Start);

            try
            {
                var query = WmiQueryBuilder.GetSelectQuery("Msvm_ComputerSystem",
                                                           Enum.GetNames(typeof(MsvmComputerSystem)));

                var request = CreateWmiRequest(query);
                // The query is sent to the v1 or v2 namespace chosen by DetermineVersion, and the
                // connection opened from this request uses that namespace too.
                request.RootNamespace = VirtualizationNamespace;

                using (var vConnection = Manager.OpenConnection(request))
                {
                    LogPollDetails(LoggingPhase.OneTime, "Connected to virtualization namespace");

                    var hostFound = false;

                    // The management service object is needed to call GetSummaryInformation for
                    // each running VM; only the first instance returned is used.
                    var virtualSystemManagementServices = new ManagementPath("Msvm_VirtualSystemManagementService");

                    using (var virtualSystemManagementServicesClass = new ManagementClass(vConnection.Scope, virtualSystemManagementServices, null))
                    using (var virtualSystemManagementServicesObjects = virtualSystemManagementServicesClass.GetInstances())
                    using (var virtualSystemService = virtualSystemManagementServicesObjects.Cast<ManagementObject>().FirstOrDefault())
                    {
                        // Without the service no summary data can be read, so the whole poll is
                        // marked Failed and DoPoll stops after this call.
                        if (virtualSystemService is null)
                        {
                            log.DebugFormat("Cannot get Msvm_VirtualSystemManagementService for Host: {0}", hyperVPollerResult.HyperVHost.IPAddress);
                            hyperVPollerResult.Outcome = ResultState.Failed;
                            hyperVPollerResult.Error = new ResultError { ErrorMessage = Resources.VIMLIBCODE_PF0_2 };
                            return;
                        }

                        // One parameter object is reused for every VM; FillVmSummaryInformation
                        // overwrites its fields on each call.
                        using (var inParams = virtualSystemService.GetMethodParameters("GetSummaryInformation"))
                        using (var reader = Manager.Query(request, vConnection))
                        {
                            // Setting data is keyed by VM identifier and gives both the BIOS GUID
                            // and the object path that GetSummaryInformation needs.
                            var vmSettingData = GetVirtualSystemSettingData(vConnection);

                            while (reader.Read())
                            {
                                var name = reader.ReadNullableValue<string>(MsvmComputerSystem.Name.ToString());
                                var elementName = reader.ReadNullableValue<string>(MsvmComputerSystem.ElementName.ToString());

                                // both name and elementName could be null if cluster virtual machine is in the middle of
                                // failover and unmanaged so we cannot provide info about the machine

                                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(elementName))
                                    continue;

                                // In HyperV based hosting both physical machine as well as virtual machines are returned.
                                // For physical machine Name property will be equal to elementName.
                                // Other than that, virtual machines are returned with Name which matches GUID of the VM.

                                var healthStateType = reader.ReadValue<ushort>(MsvmComputerSystem.HealthState.ToString());
                                // The first OperationalStatus entry, together with HealthState,
                                // decides the managed status of both the host and each VM.
                                var operationalStatus = (ushort[])reader[MsvmComputerSystem.OperationalStatus.ToString()];

                                // A case-insensitive match of Name and ElementName identifies the
                                // host row. Such rows never become VMs, and only the first one
                                // sets the host's managed status.
                                if (string.Compare(name, elementName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // Host info

                                    if (!hostFound)
                                    {
                                        hostFound = true;

                                        hyperVPollerResult.HyperVHost.ManagedStatus = HyperVPollerHelper.DetermineManagedStatus(healthStateType, operationalStatus[0]);

                                        LogPollDetails(LoggingPhase.OneTime, "Host found");
                                    }
                                    else
                                    {
                                        log.WarnFormat("More records where 'name == elementName' found. VM with name = '{0}' is skipped.", name);
                                    }
                                    continue;
                                }

                                // VM info

                                var vm = new VirtualMachine();

                                // Name holds the VM identifier; it is the key used to match
                                // setting data, exchange items, adapter IPs, MACs and network
                                // counters.
                                vm.ManagedObjectID = reader.ReadValue<string>(MsvmComputerSystem.Name.ToString());

                                // UUID is set only when setting data exists for this VM and its
                                // BIOS GUID parses; otherwise it keeps its default.
                                if (vmSettingData.ContainsKey(vm.ManagedObjectID)
                                    && Guid.TryParse(vmSettingData[vm.ManagedObjectID].BiosGuid, out var uuid))
                                {
                                    vm.UUID = uuid;
                                }

                                vm.Name = reader.ReadValue<string>(MsvmComputerSystem.ElementName.ToString());

                                vm.PowerState = new VirtualMachineState();
                                vm.GuestState = new GuestState();

                                vm.ManagedStatus = HyperVPollerHelper.DetermineManagedStatus(healthStateType, operationalStatus[0]);

                                var enabledState = reader.ReadValue<ushort>(MsvmComputerSystem.EnabledState.ToString());

                                // Power state depends on the namespace version, the EnabledState
                                // and the full OperationalStatus array.
                                vm.PowerState.StateType = HyperVPollerHelper.GetVmPowerState(VirtualizationV2Supported, enabledState, operationalStatus);

                                // The guest counts as running only when EnabledState is exactly
                                // Enabled; every other state, paused or saved included, is
                                // NotRunning.
                                vm.GuestState.StateType = enabledState == (ushort)MsvmComputerSystemEnabledState.Enabled
                                                              ? GuestStateType.Running
                                                              : GuestStateType.NotRunning;

                                // VM is turned off. Skip summary info table.
                                if (enabledState != (ushort)MsvmComputerSystemEnabledState.Disabled) FillVmSummaryInformation(virtualSystemService, inParams, vmSettingData, hyperVPollerResult.HyperVHost, vm);

                                // A VM is added even when its summary call was skipped or failed;
                                // such a VM simply lacks CPU and memory figures.
                                hyperVPollerResult.VirtualMachines.Add(vm);

                                LogPollDetails(LoggingPhase.OneTime, $"VM added - {vm.ManagedObjectID}", vm);
                            }
                        }
                    }

                    // No host row means the result is marked Failed and the IP and MAC enrichment
                    // below is skipped.
                    if (!hostFound)
                    {
                        log.DebugFormat("Host instance was not found in MsvmComputerSystem collection for Host: {0}", hyperVPollerResult.HyperVHost.IPAddress);
                        hyperVPollerResult.Outcome = ResultState.Failed;
                        hyperVPollerResult.Error = new ResultError { ErrorMessage = Resources.VIMLIBCODE_PF0_1 };
                        return;
                    }

                    if (!hyperVPollerResult.VirtualMachines.Any())
                    {
                        // no VMs to fill additional info
                        return;
                    }

                    // The order matters: exchange items set guest names and, on v1, IPs; on v2 the
                    // adapter-configuration step then sets the IPs; MACs come last.
                    FillVmExchangeItems(vConnection, hyperVPollerResult.VirtualMachines);
                    if (VirtualizationV2Supported) FillVmIpAddressesViaNetworkAdapterConfiguration(vConnection, hyperVPollerResult.VirtualMachines);
                    FillVmMacAddresses(vConnection, hyperVPollerResult.VirtualMachines);
                }
            }
            finally
            {
                LogPollDetails(LoggingPhase.End, hyperVPollerResult);
            }
        }

        /// <summary>
        /// Copies each VM's guest DNS name and OS name from its key-value exchange data and, on v1
        /// only, its IP addresses. Any failure is logged at debug level and swallowed, so the poll
        /// goes on without these fields.
        /// </summary>
        protected virtual void FillVmExchangeItems(WmiConnection connection, IList<VirtualMachine> vmResultList)
        {
            try
            {
                LogPollDetails(LoggingPhase.Start);

                var query = WmiQueryBuilder
                    .GetSelectQuery("Msvm_KvpExchangeComponent", Enum.GetNames(typeof(MsvmKvpExchangeComponent)));

                var request = CreateWmiRequest(query);
                request.RootNamespace = VirtualizationNamespace;

                // The connection passed in is already open on the virtualization namespace.
                using (var reader = Manager.Query(request, connection))
                {
                    while (reader.Read())
                    {
                        var vmGuid = reader[MsvmKvpExchangeComponent.SystemName.ToString()] as string;
                        var guestIntrinsicExchangeItems =
                            reader[MsvmKvpExchangeComponent.GuestIntrinsicExchangeItems.ToString()] as string[];

                        // Components with no system name or no exchange items are skipped; a VM
                        // without them keeps the values it already has.
                        if (string.IsNullOrEmpty(vmGuid)
                            || guestIntrinsicExchangeItems == null
                            || guestIntrinsicExchangeItems.Length == 0)
                        {
                            log.DebugFormat("No GuestIntrinsicExchangeItems found for VM {0}.", vmGuid);
                            continue;
                        }

                        // SystemName is matched to ManagedObjectID ignoring case; a component for
                        // a VM not in the list is ignored.
                        var vm = vmResultList.FirstOrDefault(item =>
                                                                 item.ManagedObjectID.Equals(vmGuid, StringComparison.OrdinalIgnoreCase)
                                                             );

                        if (vm == null) continue;

                        var parsedItems =
                            ParseGuestIntrinsicExchangeItems(guestIntrinsicExchangeItems,
                                                             Enum.GetNames(typeof(GuestIntrinsicExchangeItems)));

                        // GetValueOrDefault keeps the current value when the item is missing. A
                        // present item whose Data node is missing sets the field to null.
                        vm.GuestDnsName = (string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.FullyQualifiedDomainName.ToString(), vm.GuestDnsName);
                        vm.GuestName = (string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.OSName.ToString(), vm.GuestName);

                        // On v2 the IPs are skipped here because
                        // FillVmIpAddressesViaNetworkAdapterConfiguration sets them afterwards.
                        if (VirtualizationV2Supported)
                        {
                            LogPollDetails(LoggingPhase.OneTime, "Exchange items retrieved (IPs not processed in V2)", vm);
                        }
                        else
                        {
                            var ipv4 = (string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.NetworkAddressIPv4.ToString(), string.Empty);
                            var ipv6 = (string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.NetworkAddressIPv6.ToString(), string.Empty);

                            // Addresses are parsed from semicolon-separated lists. Entries that do
                            // not parse are kept out of IPAddresses but are still passed to
                            // ChooseBestAddress.
                            var processedAddresses = ParseGuestIPAddresses(ipv4, ipv6).ToArray();

                            // V1 only - Use the IP addresses for the InventoryManager
                            vm.IPAddresses = processedAddresses
                                .Where(ip => ip.IPAddressTyped != null)
                                .Select(ip => ip.IPAddressAsString)
                                .ToList();

                            if (processedAddresses.Any()) vm.IPAddress = IPAddressStorage.ChooseBestAddress(processedAddresses, IgnoredIpAddrRegex).IPAddressAsString;

                            LogPollDetails(LoggingPhase.OneTime, "Exchange items retrieved", vm);
                        }
                    }
                }

                LogPollDetails(LoggingPhase.End);
            }
            catch (Exception ex)
            {
                log.Debug("Error getting Msvm_KvpExchangeComponent query.", ex);
                // we dont want to fail all operation because of this
            }
        }

        /// <summary>
        /// Used on v2 only. Groups the guest adapter IPs by the VM identifier taken from each
        /// adapter's InstanceID, then sets each matching VM's address list and primary address.
        /// </summary>
        private void FillVmIpAddressesViaNetworkAdapterConfiguration(WmiConnection connection,
                                                                     IList<VirtualMachine> vms)
        {
            if (vms.Count == 0) return;

            var className = WmiClassName.Msvm_GuestNetworkAdapterConfiguration.ToString();
            var properties =
                Enum.GetNames(typeof(Msvm_GuestNetworkAdapterConfiguration));
            var query = WmiQueryBuilder.GetSelectQuery(className, properties);

            var request = CreateWmiRequest(query, VirtualizationNamespace);

            // Keyed ignoring case, so identifiers that differ only in letter case fall into one
            // entry; the lookup by ManagedObjectID below is case-insensitive as well.
            var vmsIpAddresses = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

            using (var reader = Manager.Query(request, connection))
            {
                while (reader.Read())
                {
                    var instanceID =
                        reader[Msvm_GuestNetworkAdapterConfiguration.InstanceID.ToString()] as string;
                    if (string.IsNullOrEmpty(instanceID)) continue;

                    // Rows whose InstanceID lacks the GuestNetwork prefix and identifier shape are
                    // skipped. For example,
                    // "Microsoft:GuestNetwork\1A2B3C4D-0000-1111-2222-333344445555\Nic" yields
                    // moid "1A2B3C4D-0000-1111-2222-333344445555".
                    var match = GuestNetworkAdapterConfigurationIdRegex.Match(instanceID);
                    if (!match.Success) continue;

                    var moid = match.Groups["moid"].Value;

                    var ipAddresses =
                        reader[Msvm_GuestNetworkAdapterConfiguration.IPAddresses.ToString()] as string[];
                    if (ipAddresses is null || !ipAddresses.Any()) continue;

                    // A VM with several adapters gets the addresses of all of them, in the order
                    // the rows arrive.
                    if (vmsIpAddresses.ContainsKey(moid))
                    {
                        vmsIpAddresses[moid].AddRange(ipAddresses);
                    }
                    else
                    {
                        vmsIpAddresses.Add(moid, ipAddresses.ToList());
                    }
                }
            }

            // VMs with no entry keep whatever IPs earlier steps gave them.
            foreach (var vm in vms.Where(x => vmsIpAddresses.ContainsKey(x.ManagedObjectID)))
            {
                // Strings that do not parse into a typed address are dropped before the primary
                // address is chosen.
                var ipAddresses = vmsIpAddresses[vm.ManagedObjectID]
                    .Select(IPAddressStorage.ParseIPAddress)
                    .Where(ip => ip.IPAddressTyped != null)
                    .ToArray();
                // The VM is left unchanged when none of its strings parsed.
                if (ipAddresses.Any())
                {
                    var result = IPAddressStorage.ChooseBestAddress(ipAddresses, IgnoredIpAddrRegex);

                    vm.IPAddress = result.IPAddressAsString;
                    vm.IPAddresses = ipAddresses.Select(ip => ip.IPAddressAsString).ToList();

                    log.Verbose($"Found IP addresses for VM (moid: {vm.ManagedObjectID}): {string.Join(", ", vm.IPAddresses)}");
                }
            }
        }

        /// <summary>
        /// Same as the base request builder, except that the query goes to the given namespace.
        /// </summary>
        private WmiRequest CreateWmiRequest(ObjectQuery query, string rootNamespace)
        {
            var request = CreateWmiRequest(query);
            request.RootNamespace = rootNamespace;
            return request;
        }

        /// <summary>
        /// Chooses the v1 or v2 reader from the flag that DetermineVersion set; both return a map
        /// from VM identifier to setting data.
        /// </summary>
        protected virtual IDictionary<string, VirtualSystemSettingDataItem> GetVirtualSystemSettingData(WmiConnection virtualizationConnection)
        {
            if (VirtualizationV2Supported)
            {
                return GetVirtualSystemSettingDataV2(virtualizationConnection);
            }

            return GetVirtualSystemSettingDataV1(virtualizationConnection);
        }

        /// <summary>
        /// Reads v1 Msvm_VirtualSystemSettingData filtered to SettingType 3. For each row it builds
        /// the full object path from the target computer, the namespace and the InstanceID, then
        /// stores it by SystemName.
        /// </summary>
        protected virtual IDictionary<string, VirtualSystemSettingDataItem> GetVirtualSystemSettingDataV1(WmiConnection virtualizationConnection)
        {
            var result = new Dictionary<string, VirtualSystemSettingDataItem>();
            var query = WmiQueryBuilder.GetSelectQuery("Msvm_VirtualSystemSettingData",
                                                       Enum.GetNames(typeof(MsvmVirtualSystemSettingData)));

            WmiQueryBuilder.AddCondition(query,
                                         "SettingType = 3",
                                         WmiQueryBuilder.WQLConditionType.And);

            var request = CreateWmiRequest(query);

            // The v1 namespace is fixed here rather than taken from VirtualizationNamespace.
            request.RootNamespace = VirtualizationV1Namespace;

            using (var reader = Manager.Query(request, virtualizationConnection))
            {
                while (reader.Read())
                {
                    var systemName = reader.ReadNullableValue<string>(MsvmVirtualSystemSettingData.SystemName.ToString());
                    var instanceId = reader.ReadNullableValue<string>(MsvmVirtualSystemSettingData.InstanceID.ToString());
                    var biosGuid = reader.ReadNullableValue<string>(MsvmVirtualSystemSettingData.BIOSGUID.ToString());
                    // This path string is what FillVmSummaryInformation passes as SettingData to
                    // GetSummaryInformation.
                    var managedPath = new ManagementPath
                    {
                        Server = request.TargetComputer,
                        NamespacePath = request.RootNamespace,
                        RelativePath =
                                    $"Msvm_VirtualSystemSettingData.InstanceID=\"{instanceId}\""
                    };

                    // Rows without a system name are dropped, and a later row with the same system
                    // name replaces the earlier one.
                    if (!string.IsNullOrEmpty(systemName) && !string.IsNullOrEmpty(managedPath.Path))
                    {
                        result[systemName] = new VirtualSystemSettingDataItem
                        {
                            SystemName = systemName, ManagedPath = managedPath.Path, BiosGuid = biosGuid
                        };
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The v2 version filters to realized systems and keys each entry by
        /// VirtualSystemIdentifier instead of SystemName; the path is built the same way as in v1.
        /// </summary>
        protected virtual IDictionary<string, VirtualSystemSettingDataItem> GetVirtualSystemSettingDataV2(WmiConnection virtualizationConnection)
        {
            var result = new Dictionary<string, VirtualSystemSettingDataItem>();
            var query = WmiQueryBuilder.GetSelectQuery("Msvm_VirtualSystemSettingData",
                                                       Enum.GetNames(typeof(ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.MsvmVirtualSystemSettingData)));

            WmiQueryBuilder.AddCondition(query,
                                         "VirtualSystemType = \"Microsoft:Hyper-V:System:Realized\"",
                                         WmiQueryBuilder.WQLConditionType.And);

            var request = CreateWmiRequest(query);

            request.RootNamespace = VirtualizationV2Namespace;

            using (var reader = Manager.Query(request, virtualizationConnection))
            {
                while (reader.Read())
                {
                    var systemName = reader.ReadNullableValue<string>(ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.MsvmVirtualSystemSettingData.VirtualSystemIdentifier.ToString());
                    var instanceId = reader.ReadNullableValue<string>(ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.MsvmVirtualSystemSettingData.InstanceID.ToString());
                    var biosGuid = reader.ReadNullableValue<string>(ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.MsvmVirtualSystemSettingData.BIOSGUID.ToString());
                    var managedPath = new ManagementPath
                    {
                        Server = request.TargetComputer,
                        NamespacePath = request.RootNamespace,
                        RelativePath =
                            $"Msvm_VirtualSystemSettingData.InstanceID=\"{instanceId}\""
                    };

                    if (!string.IsNullOrEmpty(systemName) && !string.IsNullOrEmpty(managedPath.Path))
                    {
                        result[systemName] = new VirtualSystemSettingDataItem
                        {
                            SystemName = systemName, ManagedPath = managedPath.Path, BiosGuid = biosGuid
                        };
                    }
                }
            }

            return result;
        }

        internal static IEnumerable<IPAddressStorage> ParseGuestIPAddresses(string ipv4Addresses, string ipv6Addresses)
        {
            var separators = new[] { ';' };

            var result = new List<IPAddressStorage>();

            if (!string.IsNullOrEmpty(ipv4Addresses))
            {
                var ipArray = ipv4Addresses.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                result.AddRange(ipArray.Select(IPAddressStorage.ParseIPAddress));
            }

            if (!string.IsNullOrEmpty(ipv6Addresses))
            {
                var ipArray = ipv6Addresses.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                result.AddRange(ipArray.Select(IPAddressStorage.ParseIPAddress));
            }

            return result;
        }

        /// <summary>
        /// Collects MAC addresses from emulated adapters and then from synthetic adapters, and
        /// appends each one to the VM whose identifier is parsed from the adapter's InstanceID.
        /// </summary>
        protected void FillVmMacAddresses(WmiConnection virtualizationConnection, IEnumerable<VirtualMachine> vmResultList)
        {
            LogPollDetails(LoggingPhase.Start);

            // Rows with no InstanceID or no address are ignored, and so are rows whose parsed
            // identifier matches no VM in the list.
            Action<string, string> fillVmAddresses = (instanceID, macAddress) =>
            {
                if (string.IsNullOrEmpty(instanceID) || string.IsNullOrEmpty(macAddress)) return;

                var vmGuid = HyperVPollerHelper.ParseVmGuidFromNicInstanceID(instanceID);

                var vm = vmResultList.FirstOrDefault(item => item.ManagedObjectID.Equals(vmGuid,
                                                                                         StringComparison
                                                                                             .OrdinalIgnoreCase));

                vm?.MACAddresses.Add(macAddress);
            };

            // The "Address != null" condition is applied in the query itself, so only adapters
            // with an address come back.
            var query = WmiQueryBuilder.GetSelectQuery("Msvm_EmulatedEthernetPortSettingData",
                                                       Enum.GetNames(typeof(MsvmEmulatedEthernetPortSettingData)));
            WmiQueryBuilder.AddCondition(query,
                                         "Address != null",
                                         WmiQueryBuilder.WQLConditionType.And);

            // emulated nic query
            var request = CreateWmiRequest(query);

            // The request, and so this namespace, is reused for the synthetic query below; only
            // its ObjectQuery is replaced.
            request.RootNamespace = VirtualizationNamespace;

            using (var reader = Manager.Query(request, virtualizationConnection))
            {
                while (reader.Read())
                {
                    var instanceID = reader["InstanceID"] as string;
                    var macAddress = reader["Address"] as string;

                    fillVmAddresses(instanceID, macAddress);
                }
            }

            LogPollDetails(LoggingPhase.OneTime, "Msvm_EmulatedEthernetPortSettingData finished");

            query = WmiQueryBuilder.GetSelectQuery("Msvm_SyntheticEthernetPortSettingData",
                                                   Enum.GetNames(typeof(MsvmSyntheticEthernetPortSettingData)));
            WmiQueryBuilder.AddCondition(query,
                                         "Address != null",
                                         WmiQueryBuilder.WQLConditionType.And);

            // sythetic nic query (for newer virtual machines)
            request.ObjectQuery = query;

            using (var reader = Manager.Query(request, virtualizationConnection))
            {
                while (reader.Read())
                {
                    var instanceID = reader["InstanceID"] as string;
                    var macAddress = reader["Address"] as string;

                    fillVmAddresses(instanceID, macAddress);
                }
            }

            LogPollDetails(LoggingPhase.End);
        }

        /// <summary>
        /// Reads per-adapter byte rates from the Hyper-V virtual network adapter counters on the
        /// default connection, copies each row into a dictionary, and hands the list to
        /// FillVmNetworkStatistics.
        /// </summary>
        protected virtual void FillVirtualMachinesStatistics(WmiConnection cimv2Connection,
                                                             IEnumerable<VirtualMachine> virtualMachines)
        {
            LogPollDetails(LoggingPhase.Start);

            var query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_NvspNicStats_HyperVVirtualNetworkAdapter",
                                                       Enum.GetNames(typeof(Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter)));

            var request = CreateWmiRequest(query);

            using (var reader = Manager.Query(request, cimv2Connection))
            {
                // Rows are copied into plain dictionaries, so FillVmNetworkStatistics works on the
                // values alone and does not need the reader.
                var vmStatistics = new List<Dictionary<string, object>>();

                while (reader.Read())
                {
                    vmStatistics.Add(new Dictionary<string, object>
                                     {
                                         [Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.Name.ToString()] =
                                             reader[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.Name.ToString()],
                                         [Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesPersec.ToString()] =
                                             reader[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesPersec.ToString()],
                                         [Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesReceivedPersec.ToString()] =
                                             reader[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesReceivedPersec.ToString()],
                                         [Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesSentPersec.ToString()] =
                                             reader[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesSentPersec.ToString()]
                                     }
                                    );
                }

                FillVmNetworkStatistics(vmStatistics, virtualMachines);
            }

            LogPollDetails(LoggingPhase.End);
        }

        /// <summary>
        /// Inventory-only source of guest IPs: v2 reads adapter configuration and v1 reads exchange
        /// items. The result is a flat list not tied to any VM, and duplicates are kept.
        /// </summary>
        protected virtual IEnumerable<string> GetVirtualMachinesIpAddresses()
        {
            if (VirtualizationV2Supported)
            {
                return GetVirtualMachinesIpAddressesViaAdapterConfiguration();
            }

            return GetVirtualMachinesIpAddressesViaExchangeItems();
        }

        private IEnumerable<string> GetVirtualMachinesIpAddressesViaExchangeItems()
        {
            var ipAdresses = new List<string>();

            var query = WmiQueryBuilder.GetSelectQuery("Msvm_KvpExchangeComponent",
                                                       new[] { MsvmKvpExchangeComponent.GuestIntrinsicExchangeItems.ToString() });

            var request = CreateWmiRequest(query, VirtualizationNamespace);

            // Opens and disposes of its own connection in the virtualization namespace, because
            // DoInventory keeps no connection open.
            using (var connection = Manager.OpenConnection(request))
            using (var reader = Manager.Query(request, connection))
            {
                while (reader.Read())
                {
                    var guestIntrinsicExchangeItems =
                        reader[MsvmKvpExchangeComponent.GuestIntrinsicExchangeItems.ToString()] as string[];
                    if (guestIntrinsicExchangeItems == null || guestIntrinsicExchangeItems.Length == 0)
                    {
                        continue;
                    }

                    // Only the two address items are requested, so parsing stops once both have
                    // been found.
                    var parsedItems = ParseGuestIntrinsicExchangeItems(guestIntrinsicExchangeItems,
                                                                       new[]
                                                                       {
                                                                           GuestIntrinsicExchangeItems.NetworkAddressIPv4.ToString(),
                                                                           GuestIntrinsicExchangeItems.NetworkAddressIPv6.ToString()
                                                                       }
                                                                      );

                    var processedAddresses =
                        ParseGuestIPAddresses((string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.NetworkAddressIPv4.ToString(), string.Empty),
                                              (string)parsedItems.GetValueOrDefault(GuestIntrinsicExchangeItems.NetworkAddressIPv6.ToString(), string.Empty));

                    // Only addresses that parsed into a typed address are returned, as strings.
                    ipAdresses.AddRange(processedAddresses
                                            .Where(ip => ip.IPAddressTyped != null).Select(ip => ip.IPAddressAsString)
                                       );
                }
            }

            return ipAdresses;
        }

        /// <summary>
        /// Returns every address string from every guest adapter without parsing it; empty entries
        /// are removed later by FilterVmIpAddress, and only when a filter pattern is set.
        /// </summary>
        private IEnumerable<string> GetVirtualMachinesIpAddressesViaAdapterConfiguration()
        {
            var className = WmiClassName.Msvm_GuestNetworkAdapterConfiguration.ToString();
            var properties = new[] {nameof(Msvm_GuestNetworkAdapterConfiguration.IPAddresses)};
            var query = WmiQueryBuilder.GetSelectQuery(className, properties);
            var request = CreateWmiRequest(query, VirtualizationNamespace);
            var ipAdresses = new List<string>();

            using (var connection = Manager.OpenConnection(request))
            using (var reader = Manager.Query(request, connection))
            {
                while (reader.Read())
                {
                    if (reader[nameof(Msvm_GuestNetworkAdapterConfiguration.IPAddresses)]
                            is string[] ipAddressesTmp && ipAddressesTmp.Any())
                    {
                        ipAdresses.AddRange(ipAddressesTmp.ToArray());
                    }
                }
            }

            return ipAdresses;
        }

        /// <summary>
        /// Each item is an XML instance with a Name property and a Data property. The method maps
        /// each requested name to the Data text of the first item whose Name matches it, and names
        /// never found are simply absent from the result.
        /// </summary>
        internal static IDictionary<string, object> ParseGuestIntrinsicExchangeItems(IEnumerable<string> guestIntrinsicExchangeItems, IEnumerable<string> propertiesToParse)
        {
            var resultDictionary = new Dictionary<string, object>();

            // Names are removed once found, so a later item with the same Name cannot replace the
            // first value.
            var remainingPropertiesToParse = new List<string>(propertiesToParse);

            foreach (var xmlItem in guestIntrinsicExchangeItems)
            {
                // Stops reading items as soon as every requested name has a value.
                if (remainingPropertiesToParse.Count == 0)
                {
                    break;
                }

                // DTDs are prohibited and no resolver is set, so external entities in the
                // guest-supplied XML are not processed.
                var xmlReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                var xDocument = new XPathDocument(XmlReader.Create(new StringReader(xmlItem), xmlReaderSettings));
                var xNavigator = xDocument.CreateNavigator();

                for (var i = 0; i < remainingPropertiesToParse.Count; i++)
                {
                    // Each item is checked against the remaining names in order, and at most one
                    // name is taken per item.
                    var nameNode = xNavigator.SelectSingleNode($"/INSTANCE/PROPERTY[@NAME='Name']/VALUE[child::text() = '{remainingPropertiesToParse[i]}']");
                    if (nameNode != null)
                    {
                       // The path is absolute, so Data is read from the same item's root. A
                       // missing Data value is stored as null.
                       nameNode = nameNode.SelectSingleNode("/INSTANCE/PROPERTY[@NAME='Data']/VALUE/child::text()");

                        resultDictionary[remainingPropertiesToParse[i]] = nameNode?.Value;

                        remainingPropertiesToParse.RemoveAt(i);
                        break;
                    }
                }
            }

            return resultDictionary;
        }

        /// <summary>
        /// Calls GetSummaryInformation for one VM, requesting every value of the
        /// VirtualSystemSettingData enum, and maps processor load and memory figures onto the VM.
        /// Nothing is set when setting data is missing or the call returns a non-zero code.
        /// </summary>
        internal void FillVmSummaryInformation(ManagementObject virtualSystemService,
                                               ManagementBaseObject inParams,
                                               IDictionary<string, VirtualSystemSettingDataItem> vmSettingData,
                                               Host host, VirtualMachine vmResult)
        {
            if (!vmSettingData.ContainsKey(vmResult.ManagedObjectID))
            {
                log.DebugFormat("Cannot get VirtualSystemSettingData for {0}", vmResult.ManagedObjectID);
                return;
            }

            LogPollDetails(LoggingPhase.Start);

            var requestedInformation = (VirtualSystemSettingData[])Enum.GetValues(typeof(VirtualSystemSettingData));

            // SettingData takes an array of object paths; a single path built by the setting-data
            // reader selects this VM.
            inParams["SettingData"] = new[] { vmSettingData[vmResult.ManagedObjectID].ManagedPath };

            inParams["RequestedInformation"] = requestedInformation;

            using (var outParams = virtualSystemService.InvokeMethod("GetSummaryInformation", inParams, null))
            {
                // A non-zero ReturnValue or a null result leaves the VM's CPU and memory fields as
                // they were.
                if (outParams != null && (uint)outParams["ReturnValue"] == 0)
                {
                    log.Debug("Summary information was retrieved successfully.");

                    var vmSummary = (ManagementBaseObject[])outParams["SummaryInformation"];

                    double? memoryUsage = null;

                    foreach (var sInfo in vmSummary)
                    {
                        var requestedInformationLocal = requestedInformation;
                        foreach (var requested in requestedInformationLocal)
                        {
                            // A requested field that the summary object does not have, or that is
                            // null, is skipped.
                            if (!sInfo.Properties.Cast<PropertyData>().Any(item => string.Compare(item.Name, requested.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                                || sInfo[requested.ToString()] is null)
                                continue;

                            switch (requested)
                            {
                                case VirtualSystemSettingData.ProcessorLoad:
                                    var load = (ushort)sInfo[requested.ToString()];
                                    vmResult.CpuUsage.Avg = vmResult.CpuUsage.Min = vmResult.CpuUsage.Max = load;
                                    // The load percentage is scaled by host cores times average
                                    // MHz. For example, 8 cores at 2500 MHz with 20 percent load
                                    // give 4000 MHz, and CPUShares becomes 4000. A host with no
                                    // core count gives 0.
                                    var cpuMHz = (host.CpuCoreCount ?? 0) * host.CpuMhz * (load / 100.0);
                                    vmResult.CpuUsageMHz.Avg = vmResult.CpuUsageMHz.Min = vmResult.CpuUsageMHz.Max = cpuMHz;
                                    vmResult.CPUShares = (int)Math.Round(cpuMHz);
                                    break;
                                case VirtualSystemSettingData.MemoryUsage:
                                    // The value is in MB and is converted to bytes; 4096 becomes
                                    // 4294967296.
                                    var memory = (ulong)sInfo[requested.ToString()];
                                    vmResult.MemoryConfigured = (long)memory * 1024 * 1024; // we get a value in MB
                                    vmResult.MemoryShares = (long)memory;
                                    break;
                                case VirtualSystemSettingData.MemoryAvailable:
                                    var memoryAvailable = (int)sInfo[requested.ToString()];
                                    // Only values strictly inside the short range are used; usage
                                    // is taken as 100 minus the available percentage.
                                    if (memoryAvailable > short.MinValue && memoryAvailable < short.MaxValue)
                                    {
                                        memoryUsage = 100 - memoryAvailable;
                                        vmResult.MemoryUsage.Avg = vmResult.MemoryUsage.Min = vmResult.MemoryUsage.Max = memoryUsage.Value;
                                    }

                                    break;
                                default:
                                    // skipping unavailable information
                                    break;
                            }
                        }
                    }

                    // Runs after both loops, so the order in which fields arrive does not matter;
                    // it needs both configured memory and a usage percentage.
                    if (memoryUsage != null && vmResult.MemoryConfigured != null)
                    {
                        var consumedMemory = vmResult.MemoryConfigured.Value * memoryUsage;
                        // Configured bytes times the usage percentage, then divided by 100 and
                        // converted to MB. For example, 4294967296 bytes at 75 percent gives 3072
                        // MB.
                        var memoryInMb = consumedMemory / 100 / 1024 / 1024;

                        vmResult.MemoryUsageMB.Avg = vmResult.MemoryUsageMB.Min = vmResult.MemoryUsageMB.Max = memoryInMb.Value;
                    }
                }
                else
                {
                    log.Debug("Failed to retrieve virtual system summary information");
                }
            }

            LogPollDetails(LoggingPhase.End);
        }

        /// <summary>
        /// Matches each adapter counter row to a VM through the identifier embedded in the adapter
        /// name, and adds its KB-per-second rates to the VM. A VM with several adapters gets the
        /// sum of all of them.
        /// </summary>
        internal void FillVmNetworkStatistics(ICollection<Dictionary<string, object>> vmStatistics,
                                              IEnumerable<VirtualMachine> virtualMachines)
        {
            LogPollDetails(LoggingPhase.Start, vmStatistics);

            foreach (var vmStat in vmStatistics)
            {
                // Rows without a name cannot be matched and are skipped.
                var name = vmStat[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.Name.ToString()] as string;
                if (name is null) continue;

                // Everything after the first "--" is dropped, and the identifier is the text after
                // the last underscore. For example, "Adapter_ABC--1" becomes "Adapter_ABC", giving
                // vmId "ABC".
                name = name.Split(new[] { "--" }, StringSplitOptions.None)[0];
                var vmIdIndex = name.LastIndexOf("_", StringComparison.Ordinal);
                // A name without an underscore is skipped. A name ending in an underscore gives an
                // empty identifier that matches no VM.
                if (vmIdIndex <= -1 || vmIdIndex >= name.Length)
                {
                    log.DebugFormat("No corresponding VM name found in network adapter statistics. Adapter name: {0}", name);
                    continue;
                }

                var vmId = name.Substring(vmIdIndex + 1);
                var vmResult = virtualMachines.FirstOrDefault(vm => string.Compare(vm.ManagedObjectID, vmId, StringComparison.OrdinalIgnoreCase) == 0);
                if (vmResult == null) continue;

                // Bytes per second are divided by 1024 and added to Avg, Min and Max alike, so the
                // values build up from whatever the VM record already holds.
                var tempValue = ((ulong)vmStat[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesPersec.ToString()] / 1024.0);
                vmResult.NetworkUsageRate.Avg += tempValue;
                vmResult.NetworkUsageRate.Min += tempValue;
                vmResult.NetworkUsageRate.Max += tempValue;

                tempValue = ((ulong)vmStat[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesReceivedPersec.ToString()] / 1024.0);
                vmResult.NetworkReceiveRate.Avg += tempValue;
                vmResult.NetworkReceiveRate.Min += tempValue;
                vmResult.NetworkReceiveRate.Max += tempValue;

                tempValue = ((ulong)vmStat[Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter.BytesSentPersec.ToString()] / 1024.0);
                vmResult.NetworkTransmitRate.Avg += tempValue;
                vmResult.NetworkTransmitRate.Min += tempValue;
                vmResult.NetworkTransmitRate.Max += tempValue;

                LogPollDetails(LoggingPhase.OneTime, $"VM {vmResult.ManagedObjectID} processed");
            }

            LogPollDetails(LoggingPhase.End);
        }

        #endregion
    }
}
