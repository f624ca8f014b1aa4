/*
 * Builds the WMI query for raw logical-disk performance data and copies the first returned row
 * into a VolumeWmiStatisticsResult. The query asks for transfer time and its base, queue length,
 * read and write rates, and the frequency and timestamps that serve as bases for the averaged
 * counters.
 */
using System.Data;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	internal class LogicalDiskPerformanceDataHelper
	{
		internal static SelectQuery GetLogicalDiskPerfDataQuery()
		{
		    return WmiQueryBuilder.GetSelectQuery("Win32_PerfRawData_PerfDisk_LogicalDisk", new[]
		    {
				"AvgDiskSecPerTransfer",
				"AvgDiskSecPerTransfer_Base",
				"AvgDiskQueueLength",
				"DiskReadsPerSec",
				"DiskWritesPerSec",
				//for Avg Disk Read/Sec and Avg Disk Write/Sec - average counters base
				"Frequency_PerfTime",
				"Timestamp_PerfTime",
				"Timestamp_Sys100NS"
		    });
		}

		/// <summary>
		/// Only the first row is read; it fills every field and sets PerformancePolled. With no
		/// rows the result is left unchanged, so PerformancePolled keeps its previous value.
		/// </summary>
		internal static void ReadLogicalDiskPerfResult(IDataReader reader, VolumeWmiStatisticsResult result)
		{
			while (reader.Read())
			{
				result.AvgDiskSecPerTransfer = WmiReaderHelper.ReadNullableValue<uint>(reader, "AvgDiskSecPerTransfer");
				result.AvgDiskSecPerTransferBase = WmiReaderHelper.ReadNullableValue<uint>(reader, "AvgDiskSecPerTransfer_Base");
				result.AvgDiskQueueLength = WmiReaderHelper.ReadNullableValue<ulong>(reader, "AvgDiskQueueLength");
				result.DiskReadsPerSec = WmiReaderHelper.ReadNullableValue<uint>(reader, "DiskReadsPerSec");
				result.DiskWritesPerSec = WmiReaderHelper.ReadNullableValue<uint>(reader, "DiskWritesPerSec");
				//for percentage-counters
				result.FrequencyPerfTime = WmiReaderHelper.ReadNullableValue<ulong>(reader, "Frequency_PerfTime");
				result.TimestampPerfTime = WmiReaderHelper.ReadNullableValue<ulong>(reader, "Timestamp_PerfTime");
				result.TimestampSys100NS = WmiReaderHelper.ReadNullableValue<ulong>(reader, "Timestamp_Sys100NS");

				result.PerformancePolled = true;

				return;
			}
		}
	}
}
