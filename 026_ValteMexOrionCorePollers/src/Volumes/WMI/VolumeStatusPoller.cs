/*
 * Polls a Windows node over WMI for volume details, statistics and status by handing each
 * configured volume to a specialized poller. Three public proxy classes (details, statistics,
 * status) each reject missing volume settings, choose a concrete poller from the setting's caption
 * (physical memory, virtual memory, mount point, or otherwise a native volume), and run that
 * poller's DoPoll with the same global, node and volume settings and credentials. The memory
 * pollers ignore the volume setting, run a WMI memory poller over the shared connection and
 * repackage its BasicMemoryResult under a fixed descriptor. The native status poller scans
 * Win32_LogicalDisk rows and reports Success only when a row matches the configured volume.
 */
using System;
using System.Data;
using System.Management;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    /// <summary>
    /// Reports whether a regular disk volume still exists, by overriding the query-building and
    /// row-reading hooks of NativeVolumePollerBase.
    /// </summary>
    internal class NativeVolumeStatusPoller : NativeVolumePollerBase
    {
        /// <summary>
        /// Poller type string handed to the base constructor together with the result type name.
        /// </summary>
        public static readonly string PollerType = "V.Status.WMI.NativeVolume";

        /// <summary>
        /// Derived from the result class name, so renaming VolumeWmiStatusResult changes this
        /// string.
        /// </summary>
        public static readonly string PollerResultType = typeof(VolumeWmiStatusResult).Name;

        /// <summary>
        /// Used by VolumeStatusPoller so the grouping state of the calling proxy is carried into
        /// the concrete poller.
        /// </summary>
        public NativeVolumeStatusPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public NativeVolumeStatusPoller()
            : base(PollerType, PollerResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatusResult();
        }

        /// <summary>
        /// Builds a descriptor from the current row and asks IsVolumeOfInterest whether it is the
        /// configured volume. On a match, the descriptor stored in the result is built from the
        /// setting, not from the row, so it matches what was configured. On no match it returns
        /// false, and the caller discards the out result.
        /// </summary>
        private bool GetThisVolumeResult(IDataReader reader, WmiVolumePollerSetting volPollerSetting, out VolumeWmiStatusResult result)
        {
            result = new VolumeWmiStatusResult();
            var volDescriptor = GetVolumeDescriptor(reader);
            if (IsVolumeOfInterest(volPollerSetting, volDescriptor))
            {
                var thisVolDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);
                result.VolumeDescriptor = thisVolDescriptor.Encode();
                WmiReaderHelper.ReadNullableValue<ulong>(reader, "Size");
                // Status true with Success is the only up result this poller produces.
                result.Status = true;
                result.Outcome = ResultState.Success;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prepares a fallback result (Status false, Outcome Unknown) under the configured
        /// descriptor, then returns the first matching row. For example, if the rows are C: and D:
        /// and the setting names D:, the C: row fails the test and the D: row returns Success. If
        /// no row matches, or there are no rows, the fallback is returned.
        /// </summary>
        protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
        {
            var result = new VolumeWmiStatusResult();
            result.VolumeDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting).Encode();
            result.Status = false;
            result.Outcome = ResultState.Unknown;
            // The reader is disposed when the block exits, including the early return inside the
            // loop, so callers must not read from it afterwards.
            using (reader)
            {
                while (reader.Read())
                {
                    VolumeWmiStatusResult volumeResult;
                    if (GetThisVolumeResult(reader, volPollerSetting, out volumeResult))
                    {
                        return volumeResult;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Selects four columns for every logical disk with no filter. Picking the configured
        /// volume happens row by row in ReadPollResults.
        /// </summary>
        protected override SelectQuery BuildQuery(WmiVolumePollerSetting pollerSettings)
        {
            var colums = new[] { "Caption", "VolumeName", "VolumeSerialNumber", "Size" };
            return WmiQueryBuilder.GetSelectQuery("Win32_LogicalDisk", colums);
        }
    }

    /// <summary>
    /// Produces statistics for the "Physical Memory" pseudo-volume from the node's WMI memory data
    /// instead of from a disk query.
    /// </summary>
    internal class VolumePhysicalMemoryStatisticsPoller : VolumePollerBase
    {
        /// <summary>
        /// Fixed descriptor placed on every result of this poller, whatever the configured setting
        /// says.
        /// </summary>
        public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode("Physical Memory");

        public static readonly string PollerType = "V.Statistics.WMI.PhysicalMemoryVolume";

        public static readonly string PollerResultType = typeof(VolumeWmiStatisticsResult).Name;

        /// <summary>
        /// VolumesWmiInventory uses this as the description of the first discovered volume, which
        /// gets index 1.
        /// </summary>
        public const string VolumeCaption = "Physical Memory";

        /// <summary>
        /// Name that VolumesWmiInventory passes to VolumeTypeHelper.GetVolumeTypeFromName for the
        /// physical memory entry.
        /// </summary>
        public const string VolumeType = "RAM";

        public VolumePhysicalMemoryStatisticsPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumePhysicalMemoryStatisticsPoller()
            : base(PollerType, PollerResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatisticsResult();
        }

        /// <summary>
        /// The pollerSettings argument is not used. A memory poller is built on
        /// GetSharedConnection, so the existing WMI connection is reused. Its DoPoll receives this
        /// poller's Globals, Settings and Credentials, plus null for its own poller setting. The
        /// `as` cast yields null if that result is not a BasicMemoryResult, and the null is passed
        /// on to CopyFromMemoryResult.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            var cpuResult = new ValteMex.Orion.Core.Pollers.Memory.WMI.WmiMemoryWindowsPoller(GetSharedConnection())
                                .DoPoll(Globals, Settings, null, Credentials) as ValteMex.Orion.Core.Pollers.Memory.BasicMemoryResult;

            return VolumeWmiStatisticsResult.CopyFromMemoryResult(VolumeDescriptor, cpuResult);
        }
    }

    /// <summary>
    /// Status counterpart of the physical memory statistics poller. It runs the same memory poll
    /// but packs the answer as a status result.
    /// </summary>
    internal class VolumePhysicalMemoryStatusPoller : VolumePollerBase
    {
        public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode("Physical Memory");

        public static readonly string PollerType = "V.Status.WMI.PhysicalMemoryVolume";

        public static readonly string PollerResultType = typeof(VolumeWmiStatusResult).Name;

        /// <summary>
        /// All three proxies compare the caption against this value, ignoring case, to route
        /// physical memory settings.
        /// </summary>
        public const string VolumeCaption = "Physical Memory";


        public VolumePhysicalMemoryStatusPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumePhysicalMemoryStatusPoller()
            : base(PollerType, PollerResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatusResult();
        }

        /// <summary>
        /// Same flow as the statistics version: the volume setting is ignored, and the memory
        /// result is converted under the fixed "Physical Memory" descriptor.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            var cpuResult = new ValteMex.Orion.Core.Pollers.Memory.WMI.WmiMemoryWindowsPoller(GetSharedConnection())
                                .DoPoll(Globals, Settings, null, Credentials) as ValteMex.Orion.Core.Pollers.Memory.BasicMemoryResult;

            return VolumeWmiStatusResult.CopyFromMemoryResult(VolumeDescriptor, cpuResult);
        }
    }

    /// <summary>
    /// Produces statistics for the "Virtual Memory" pseudo-volume through WmiMemoryVirtualPoller.
    /// </summary>
    internal class VolumeVirtualMemoryStatisticsPoller : VolumePollerBase
    {
        public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode("Virtual Memory");

        public static readonly string PollerType = "V.Statistics.WMI.VirtualMemoryVolume";

        public static readonly string PollerResultType = typeof(VolumeWmiStatisticsResult).Name;

        public const string VolumeCaption = "Virtual Memory";

        /// <summary>
        /// Name that VolumesWmiInventory maps to a volume type for the virtual memory entry, which
        /// gets index 2.
        /// </summary>
        public const string VolumeType = "VirtualMemory";

        public WmiConnection Connection { get; set; }

        public VolumeVirtualMemoryStatisticsPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        /// <summary>
        /// Chains to this(null), so GroupingStateData is set to null explicitly, whereas the
        /// parameterless physical memory constructors leave it as the base sets it.
        /// </summary>
        public VolumeVirtualMemoryStatisticsPoller()
            : this(null)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatisticsResult();
        }

        /// <summary>
        /// Runs the virtual memory WMI poller over the shared connection and copies its
        /// BasicMemoryResult, or null if the cast fails, under the fixed "Virtual Memory"
        /// descriptor.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            var virtualMemoryResult = new ValteMex.Orion.Core.Pollers.Memory.WMI.WmiMemoryVirtualPoller(GetSharedConnection())
                                .DoPoll(Globals, Settings, null, Credentials) as ValteMex.Orion.Core.Pollers.Memory.BasicMemoryResult;

            return VolumeWmiStatisticsResult.CopyFromMemoryResult(VolumeDescriptor, virtualMemoryResult);
        }
    }

    /// <summary>
    /// Status counterpart of the virtual memory statistics poller.
    /// </summary>
    internal class VolumeVirtualMemoryStatusPoller : VolumePollerBase
    {
        public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode("Virtual Memory");

        public static readonly string PollerType = "V.Status.WMI.VirtualMemoryVolume";

        public static readonly string PollerResultType = typeof(VolumeWmiStatusResult).Name;

        /// <summary>
        /// All three proxies compare the caption against this value, ignoring case, to route
        /// virtual memory settings.
        /// </summary>
        public const string VolumeCaption = "Virtual Memory";

        public VolumeVirtualMemoryStatusPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumeVirtualMemoryStatusPoller()
            : this(null)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatusResult();
        }

        /// <summary>
        /// The volume setting is ignored. The virtual memory result is converted into a status
        /// result under the fixed descriptor.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            var virtualMemoryResult = new ValteMex.Orion.Core.Pollers.Memory.WMI.WmiMemoryVirtualPoller(GetSharedConnection())
                                .DoPoll(Globals, Settings, null, Credentials) as ValteMex.Orion.Core.Pollers.Memory.BasicMemoryResult;

            return VolumeWmiStatusResult.CopyFromMemoryResult(VolumeDescriptor, virtualMemoryResult);
        }
    }

    #region Volumes_MasterClass
    /// <summary>
    /// Represents a master class that combines results of volume detection and details for WiDows plarforms
    /// </summary>
    public class VolumeDetailsPoller : VolumeProxyBase
    {
        /// <summary>
        /// One of the three proxy types that VolumesWmiInventory probes when it detects supported
        /// pollers.
        /// </summary>
        public static readonly string PollerType = "V.Details.WMI.Windows";

        public static readonly string ResultType = typeof(VolumeWmiDetailsResult).Name;

        public VolumeDetailsPoller(VolumeGroupingStateData stateData)
            : base(PollerType, ResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumeDetailsPoller()
            : base(PollerType, ResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiDetailsResult();
        }

        /// <summary>
        /// This direct path passes null grouping state, so the concrete poller it creates gets
        /// GroupingStateData null. PerformProxyDoPoll forwards the state supplied by the base
        /// instead.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            return PerformDoPoll(Globals, Settings, pollerSettings, Credentials, null);
        }

        /// <summary>
        /// Order of checks matters: both memory captions are tested first (case-insensitive, so
        /// "physical memory" also matches), then IsMountPoint, and any other caption falls through
        /// to the native volume poller. A new poller is created on every call.
        /// </summary>
        private static VolumePollerBase CreatePoller(WmiVolumePollerSetting volPollerSetting, VolumeGroupingStateData groupingStateData)
        {
            VolumePollerBase poller = null;
            if (string.Equals(volPollerSetting.Caption, VolumePhysicalMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumePhysicalMemoryDetailsPoller(groupingStateData);
            }
            else if (string.Equals(volPollerSetting.Caption, VolumeVirtualMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumeVirtualMemoryDetailsPoller(groupingStateData);
            }
            else if (MountPointPollerBase.IsMountPoint(volPollerSetting.Caption))
            {
                poller = new MountPointDetailsPoller(groupingStateData);
            }
            else
            {
                poller = new NativeVolumeDetailsPoller(groupingStateData);
            }
            return poller;
        }

        /// <summary>
        /// A null setting is rejected before routing, because CreatePoller reads its Caption. The
        /// chosen poller then gets the same settings and credentials that this method received.
        /// </summary>
        private static PollerResultBase PerformDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            if (volPollerSetting == null)
            {
                throw new ArgumentNullException("volPollerSetting", "Volume Poller requires poller settings");
            }
            var volumeDetailsPoller = CreatePoller(volPollerSetting, groupingStateData);
            return volumeDetailsPoller.DoPoll(globalSettings, nodeSettings, volPollerSetting, credentials);
        }

        /// <summary>
        /// Entry point used by VolumeProxyBase. Unlike DoPoll, it passes the caller's grouping
        /// state on to the concrete poller.
        /// </summary>
        protected override PollerResultBase PerformProxyDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            return PerformDoPoll(globalSettings, nodeSettings, volPollerSetting, credentials, groupingStateData);
        }
    }
    #endregion Volumes_MasterClass
    
    #region Volumes_MasterClass_Statistics
    /// <summary>
    /// Represents a master class that combines results of volume statistics for WiDows plarforms
    /// </summary>
    public class VolumeStatisticsPoller : VolumeProxyBase
    {
        /// <summary>
        /// Statistics proxy type string, probed by VolumesWmiInventory alongside the details and
        /// status proxies.
        /// </summary>
        public static readonly string PollerType = "V.Statistics.WMI.Windows";

        public static readonly string PollerResultType = typeof(VolumeWmiStatisticsResult).Name;

        public VolumeStatisticsPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumeStatisticsPoller()
            : base(PollerType, PollerResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatisticsResult();
        }

        /// <summary>
        /// Passes null grouping state on this direct path.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            return PerformDoPoll(Globals, Settings, pollerSettings, Credentials, null);
        }

        /// <summary>
        /// Same routing as the details proxy, but returns statistics pollers: memory captions
        /// first, then mount points, then native volumes.
        /// </summary>
        private static VolumePollerBase CreatePoller(WmiVolumePollerSetting volPollerSetting, VolumeGroupingStateData groupingStateData)
        {
            VolumePollerBase poller = null;
            if (string.Equals(volPollerSetting.Caption, VolumePhysicalMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumePhysicalMemoryStatisticsPoller(groupingStateData);
            }
            else if (string.Equals(volPollerSetting.Caption, VolumeVirtualMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumeVirtualMemoryStatisticsPoller(groupingStateData);
            }
            else if (MountPointPollerBase.IsMountPoint(volPollerSetting.Caption))
            {
                poller = new MountPointStatisticsPoller(groupingStateData);
            }
            else
            {
                poller = new NativeVolumeStatisticsPoller(groupingStateData);
            }
            return poller;
        }

        /// <summary>
        /// Rejects null settings before CreatePoller reads Caption, then delegates to the chosen
        /// poller.
        /// </summary>
        private static PollerResultBase PerformDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            if (volPollerSetting == null)
            {
                throw new ArgumentNullException("volPollerSetting", "Volume Poller requires poller settings");
            }
            var volumeStatsPoller = CreatePoller(volPollerSetting, groupingStateData);
            return volumeStatsPoller.DoPoll(globalSettings, nodeSettings, volPollerSetting, credentials);
        }

        /// <summary>
        /// Forwards the grouping state from the base, unlike DoPoll.
        /// </summary>
        protected override PollerResultBase PerformProxyDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            return PerformDoPoll(globalSettings, nodeSettings, volPollerSetting, credentials, groupingStateData);
        }
    }
    #endregion Volumes_MasterClass_Statistics

    #region Volumes_MasterClass_Status
    /// <summary>
    /// Represents a master class that combines results of volume status for Windows plarforms
    /// </summary>
    public class VolumeStatusPoller : VolumeProxyBase
    {
        /// <summary>
        /// Status proxy type string, probed during inventory with the other two proxies.
        /// </summary>
        public static readonly string PollerType = "V.Status.WMI.Windows";

        public static readonly string PollerResultType = typeof(VolumeWmiStatusResult).Name;

        public VolumeStatusPoller(VolumeGroupingStateData stateData)
            : base(PollerType, PollerResultType)
        {
            GroupingStateData = stateData;
        }

        public VolumeStatusPoller()
            : base(PollerType, PollerResultType)
        {
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatusResult();
        }

        /// <summary>
        /// Passes null grouping state, so a routed NativeVolumeStatusPoller receives null
        /// GroupingStateData.
        /// </summary>
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            return PerformDoPoll(Globals, Settings, pollerSettings, Credentials, null);
        }

        /// <summary>
        /// Routes to status pollers. Captions that match neither memory name and are not mount
        /// points go to NativeVolumeStatusPoller, which matches Win32_LogicalDisk rows.
        /// </summary>
        private static VolumePollerBase CreatePoller(WmiVolumePollerSetting volPollerSetting, VolumeGroupingStateData groupingStateData)
        {
            VolumePollerBase poller = null;
            if (string.Equals(volPollerSetting.Caption, VolumePhysicalMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumePhysicalMemoryStatusPoller(groupingStateData);
            }
            else if (string.Equals(volPollerSetting.Caption, VolumeVirtualMemoryStatusPoller.VolumeCaption, StringComparison.OrdinalIgnoreCase))
            {
                poller = new VolumeVirtualMemoryStatusPoller(groupingStateData);
            }
            else if (MountPointPollerBase.IsMountPoint(volPollerSetting.Caption))
            {
                poller = new MountPointStatusPoller(groupingStateData);
            }
            else
            {
                poller = new NativeVolumeStatusPoller(groupingStateData);
            }
            return poller;
        }

        /// <summary>
        /// Rejects null settings before CreatePoller reads Caption, then delegates to the chosen
        /// poller.
        /// </summary>
        private static PollerResultBase PerformDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            if (volPollerSetting == null)
            {
                throw new ArgumentNullException("volPollerSetting", "Volume Poller requires poller settings");
            }
            var volumeStatsPoller = CreatePoller(volPollerSetting, groupingStateData);
            return volumeStatsPoller.DoPoll(globalSettings, nodeSettings, volPollerSetting, credentials);
        }

        /// <summary>
        /// Forwards the grouping state from the base, unlike DoPoll.
        /// </summary>
        protected override PollerResultBase PerformProxyDoPoll(WmiGlobalSettings globalSettings, WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting, Credential credentials, VolumeGroupingStateData groupingStateData)
        {
            return PerformDoPoll(globalSettings, nodeSettings, volPollerSetting, credentials, groupingStateData);
        }
    }
    #endregion Volumes_MasterClass_Status
}
