/*
 * Reports a Windows node's physical memory over WMI. It reads total visible memory and free
 * physical memory from Win32_OperatingSystem and converts kilobytes to bytes. Connection handling,
 * the inventory check and the duration counter match the virtual-memory poller. Unlike that
 * poller, it reads every returned row and always reports Success.
 */
using System;
using System.Data;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Pollers.Memory.WMI
{
    public class WmiMemoryWindowsPoller : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.WMI.Windows";
        public WmiMemoryWindowsPoller(WmiConnection connection)
            : base(PollerType, typeof(BasicMemoryResult).Name)
        {
            this.GroupingCachedConnection = connection;
        }

        public WmiMemoryWindowsPoller() :
            base(PollerType, typeof(BasicMemoryResult).Name)
        {
        }
        
        protected override PollerResultBase CreateResultInstance() { return new BasicMemoryResult(); }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // No Failed outcome is set up front here.
            BasicMemoryResult result = new BasicMemoryResult();
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem", "TotalVisibleMemorySize", "FreePhysicalMemory");
            var wmiRequest = CreateWmiRequest(query);
            var connection = this.GroupingCachedConnection ?? this.Manager.OpenConnection(wmiRequest);
            // The using block disposes the chosen connection even when it is the cached one.
            using (connection)
            using (IDataReader reader = Manager.Query(wmiRequest, connection))
            {
                // Each row overwrites the result, so the last row wins.
                while (reader.Read())
                {
                    UInt64 totalVisibleMemSize = WmiReaderHelper.ReadValue<UInt64>(reader, "TotalVisibleMemorySize");
                    UInt64 freePhysMemSize = WmiReaderHelper.ReadValue<UInt64>(reader, "FreePhysicalMemory");

                    result.TotalMemory = totalVisibleMemSize;
                    // Used is total minus free, still in kilobytes at this point.
                    result.UsedMemory = totalVisibleMemSize - freePhysMemSize;
                }
            }
            // Scaling runs even when no row was read, so the -2 defaults become -2048 and are
            // still reported as Success.
            this.ConvertResultToBytes(ref result);
            result.Outcome = ResultState.Success;
            return result;
        }

        private void ConvertResultToBytes(ref BasicMemoryResult memResult)
        {
            // Example: 16000000 KB total and 4000000 KB free give TotalMemory 16384000000 and
            // UsedMemory 12288000000 bytes.
            memResult.TotalMemory *= 1024;
            memResult.UsedMemory *= 1024;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            var settings = inventorySettings.ValidateInventorySettings<WmiInventorySettings>();
            
            // Support depends only on the reported Windows version.
            bool isSupported =
                OSVersionHelper.IsWindows2000OrAbove(settings.WindowsVersion);
            
            return new InventoryPollerResult()
                       {
                           IsSupported = isSupported,
                           Outcome = ResultState.Success
                       };
        }

        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);
            PollerPerfCounters.Instance.IncreaseAvgWmiMemoryPollerDuration(elapsedTicks);
        }



    }
}
