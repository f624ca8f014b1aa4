/*
 * Reports a Windows node's virtual memory over WMI. It queries Win32_OperatingSystem for total and
 * free virtual memory and converts kilobytes to bytes. Inventory marks it supported on Windows
 * 2000 or later, and each poll's duration also feeds the WMI memory performance counter.
 */
using System;
using System.Management;
using System.Data;
using ValteMex.Net.WMI;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Pollers.Memory.WMI
{
    public class WmiMemoryVirtualPoller : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.WMI.Virtual";

        /// <summary>
        /// The given connection becomes GroupingCachedConnection and is used instead of opening a
        /// new one.
        /// </summary>
        public WmiMemoryVirtualPoller(WmiConnection connection ):
            base(PollerType, typeof(BasicMemoryResult).Name)
        {
            this.GroupingCachedConnection = connection;
        }

        public WmiMemoryVirtualPoller() :
            base(PollerType, typeof(BasicMemoryResult).Name)
        {
            
        }
        
        protected override PollerResultBase CreateResultInstance() { return new BasicMemoryResult(); }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();

            // Outcome starts as Failed and changes only when the query returns a row.
            BasicMemoryResult result = new BasicMemoryResult(){Outcome = ResultState.Failed};
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem", "TotalVirtualMemorySize", "FreeVirtualMemory");
            var wmiRequest = CreateWmiRequest(query);
            // The using block disposes whichever connection is chosen, including a cached one.
            var connection = this.GroupingCachedConnection ?? this.Manager.OpenConnection(wmiRequest);
            using (connection)
            using (IDataReader reader = Manager.Query(wmiRequest, connection))
                if (reader.Read())
                {
                    // Only the first row is read. Win32_OperatingSystem reports these sizes in
                    // kilobytes.
                    UInt64 totalVirtualMem = WmiReaderHelper.ReadValue<UInt64>(reader, "TotalVirtualMemorySize");
                    UInt64 freeVirtualMem = WmiReaderHelper.ReadValue<UInt64>(reader, "FreeVirtualMemory");

                    // Example: total 8000000 and free 3000000 give UsedMemory 5120000000 and
                    // TotalMemory 8192000000.
                    result.UsedMemory = (totalVirtualMem - freeVirtualMem) * 1024;
                    result.TotalMemory = totalVirtualMem * 1024;
                    result.Outcome = ResultState.Success;
                }
            return result;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            var settings = inventorySettings.ValidateInventorySettings<WmiInventorySettings>();

            return new InventoryPollerResult()
                       {
                           IsSupported = OSVersionHelper.IsWindows2000OrAbove(settings.WindowsVersion),
                           Outcome = ResultState.Success
                       };
        }

        protected override void RecordDuration(long elapsedTicks)
        {
            // Base bookkeeping runs first, then the shared WMI memory counter is updated.
            base.RecordDuration(elapsedTicks);
            PollerPerfCounters.Instance.IncreaseAvgWmiMemoryPollerDuration(elapsedTicks);
        }
    }
}
