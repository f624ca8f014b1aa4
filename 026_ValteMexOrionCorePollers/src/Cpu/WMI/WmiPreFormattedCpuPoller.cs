/*
 * Polls per-CPU load from the preformatted WMI processor counters and returns it as a
 * MultiCoreCpuLoadResult. DoPoll queries PercentProcessorTime for every processor instance except
 * the aggregate, and numbers the rows 0, 1, 2 in the order the reader returns them. Each value is
 * narrowed from UInt64 to Int32 through a helper, which turns an overflow into a
 * WmiInvalidFieldException. DoInventory reports the poller as supported for Windows XP or later.
 */
using System;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using System.Management;
using ValteMex.Net.WMI;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
	public class WmiPreFormattedCpuPoller : CpuPollerBase
	{
		public const string PollerType = "N.Cpu.WMI.Windows";

		public WmiPreFormattedCpuPoller()
			: base(PollerType, typeof(MultiCoreCpuLoadResult).Name)
		{ }

        protected override PollerResultBase CreateResultInstance()
		{
			return new MultiCoreCpuLoadResult();
		}

		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            MultiCoreCpuLoadResult retVal = new MultiCoreCpuLoadResult();
            const string propertyName = "PercentProcessorTime";

            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_PerfOS_Processor", new string[] { propertyName });
            // Drops any instance whose Name contains "Total", so only individual processors are
            // counted.
            const string CONDITION = "NOT NAME LIKE \"%Total%\"";
            WmiQueryBuilder.AddCondition(query, CONDITION);

            WmiRequest wmiRequest = CreateWmiRequest(query);
            using (var dataReader = Manager.Query(wmiRequest))
            {
                // Keys come from read order, not from the WMI instance name, so the same core
                // could get a different index if the provider returns rows in another order.
                // Because the counter increments on each row, Add never sees a duplicate key.
                int cpu = 0;
                while (dataReader.Read())
                {
                    UInt64 percentProcessorTime = dataReader.ReadValue<UInt64>(propertyName);
                    retVal.CpuLoadPerIndex.Add(cpu, SafeConvertoToIn32(percentProcessorTime));
                    cpu++;
                }
            }
            // Success is set only after the reader is fully consumed. A query, read or conversion
            // exception leaves this method without a result.
            retVal.Outcome = ResultState.Success;
            return retVal;
		}

        /// <summary>
        /// Convert.ToInt32 throws OverflowException for values above Int32.MaxValue. That exception
        /// is wrapped, together with the offending value and the field name, so the caller sees a
        /// WMI field error.
        /// </summary>
        private int SafeConvertoToIn32(ulong percentProcessorTime)
        {
            try
            {
                return Convert.ToInt32(percentProcessorTime);
            }
            catch (Exception ex)
            {
                throw new WmiInvalidFieldException(string.Format("ErrorConverting percentProcessorTime to int32 value:{0} exception:{1}", percentProcessorTime, ex.Message), "PercentProcessorTime", ex);
            }
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			var inventorySettingsTyped = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			// No query runs here; support depends only on the Windows version in the validated
			// settings.
			var supported = OSVersionHelper.IsWindowsXPOrAbove(inventorySettingsTyped.WindowsVersion);
			return new InventoryPollerResult { IsSupported = supported, Outcome = ResultState.Success };
		}
	}
}
