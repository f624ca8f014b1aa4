/*
 * Polls per-CPU load on Windows 6.1 nodes from the preformatted ProcessorInformation WMI class
 * instead of the PerfOS processor class. The query, aggregate filtering, read-order indexing from
 * 0, Int32 narrowing and error wrapping work the same way as in the general preformatted poller,
 * and the result is a MultiCoreCpuLoadResult. DoInventory logs the requested version and accepts
 * only major 6, minor 1. CpuWmiInventory places this poller first among its candidates and checks
 * WindowsVersion for null before any candidate runs.
 */
using System;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using System.Management;
using ValteMex.Net.WMI;

namespace ValteMex.Orion.Core.Pollers.Cpu.WMI
{
	public class WmiPreFormattedCpuPollerWin2008R2 : CpuPollerBase
	{
		public const string PollerType = "N.Cpu.WMI.Windows2008R2";

        public WmiPreFormattedCpuPollerWin2008R2()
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

            // Only PercentProcessorTime is selected, so each row carries a single value to read.
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_Counters_ProcessorInformation", new string[] { propertyName });
            // Any instance whose Name contains "Total" is skipped, which leaves one row per
            // processor instance returned by the class.
            const string CONDITION = "NOT NAME LIKE \"%Total%\"";
            WmiQueryBuilder.AddCondition(query, CONDITION);
                
            WmiRequest wmiRequest = CreateWmiRequest(query);
            using (var dataReader = Manager.Query(wmiRequest))
            {
                // Indices follow row order starting at 0, not the instance names. The counter
                // rises on each row, so Add cannot hit a duplicate key.
                int cpu = 0;
                while (dataReader.Read())
                {
                    UInt64 percentProcessorTime = dataReader.ReadValue<UInt64>(propertyName);
                    retVal.CpuLoadPerIndex.Add(cpu, SafeConvertoToIn32(percentProcessorTime));
                    cpu++;
                }
            }
            // Outcome is set to Success only after every row has been read and converted.
            retVal.Outcome = ResultState.Success;
            return retVal;
		}

        /// <summary>
        /// An OverflowException for values above Int32.MaxValue becomes a WmiInvalidFieldException
        /// naming the field and the value.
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
            // WindowsVersion is read below without a null test, so a null version would fail here;
            // CpuWmiInventory rejects that case first.
            var inventorySettingsTyped = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);

            log.DebugFormat("DoInventory called for Windows Version = {0}", inventorySettingsTyped.WindowsVersion);

            // Only an exact 6.1 version passes; for example 6.0 and 6.2 both give false.
            bool supported = inventorySettingsTyped.WindowsVersion.Major == 6 && inventorySettingsTyped.WindowsVersion.Minor == 1;
            log.DebugFormat("isSupported = {0}", supported);

			return new InventoryPollerResult(){IsSupported = supported, Outcome = ResultState.Success};
		}
	}
}
