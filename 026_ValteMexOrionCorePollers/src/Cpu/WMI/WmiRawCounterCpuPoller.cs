/*
 * Polls raw, unformatted per-processor counters from WMI and returns them as a
 * MultiCpuWinRawCountersResult. Each non-aggregate processor row adds one entry holding
 * PercentProcessorTime and TimeStamp_Sys100NS as UInt64 values, with no narrowing and no
 * percentage computed here. Entries stay in reader order without an explicit index. DoInventory
 * reports support for Windows XP or later.
 */
using System;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using System.Management;
using ValteMex.Net.WMI;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
    public class WmiRawCounterCpuPoller : CpuPollerBase
    {
        public const string PollerType = "N.Cpu.WMI.WindowsRaw";

        public WmiRawCounterCpuPoller()
            : base(PollerType, typeof(MultiCpuWinRawCountersResult).Name)
		{ }

		protected override PollerResultBase CreateResultInstance()
		{
			return new MultiCpuWinRawCountersResult();
		}
        
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            MultiCpuWinRawCountersResult result = new MultiCpuWinRawCountersResult();

            // Both counters come from the same row, so each entry pairs a processor value with its
            // own timestamp.
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_PerfRawData_PerfOS_Processor",
                new[] { "PercentProcessorTime", "TimeStamp_Sys100NS" });
            // Instances whose Name contains "Total" are excluded, leaving individual processors
            // only.
            const string CONDITION = "NOT NAME LIKE \"%Total%\"";
            WmiQueryBuilder.AddCondition(query, CONDITION);
            WmiRequest wmiRequest = CreateWmiRequest(query);
            using (var dataReader = Manager.Query(wmiRequest))
            {
                while (dataReader.Read())
                {
                    WinRawCountersResult core = new WinRawCountersResult();

                    core.PercentProcessorTime = dataReader.ReadValue<UInt64>("PercentProcessorTime");
                    // The TimeStamp_Sys100NS value is stored in TimestampTicksFrequency as read.
                    core.TimestampTicksFrequency = dataReader.ReadValue<UInt64>("TimeStamp_Sys100NS");

                    // A core's position in the list is its only identity; any later per-core
                    // comparison depends on rows arriving in the same order.
                    result.CpuLoad.Add(core);
                }
            }
            
            // Reached only after the reader loop ends; a read failure propagates instead of
            // producing a partial result.
            result.Outcome = ResultState.Success;
            return result;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            var inventorySettingsTyped = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
            var supported = OSVersionHelper.IsWindowsXPOrAbove(inventorySettingsTyped.WindowsVersion);
            return new InventoryPollerResult { IsSupported = supported, Outcome = ResultState.Success };
        }
    }
}
