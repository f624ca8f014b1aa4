/*
 * Polls one volume's size, used space and performance counters over WMI. DoPoll first runs the
 * base poll, which reads Win32_LogicalDisk rows through ReadPollResults and GetThisVolumeResult.
 * It then queries performance data filtered by the volume caption into the same result object. A
 * failure in either step is logged and does not stop the other, and the result is marked Failed
 * only when neither StatisticsPolled nor PerformancePolled is set.
 */
using System;
using System.Data;
using System.Management;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	/// <summary>
	/// NativeVolumeStatisticsPoller
	/// </summary>
	internal class NativeVolumeStatisticsPoller : NativeVolumePollerBase
	{
		public static readonly string PollerType = "V.Statistics.WMI.NativeVolume";
		public static readonly string PollerResultType = typeof(VolumeWmiStatisticsResult).Name;
		public NativeVolumeStatisticsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, PollerResultType)
		{
			GroupingStateData = stateData;
		}
		public NativeVolumeStatisticsPoller() : base(PollerType, PollerResultType)
		{}
		protected override PollerResultBase CreateResultInstance()
		{
			return new VolumeWmiStatisticsResult();
		}
		/// <summary>
		/// Returns true and fills sizes only for the volume the settings select. Used space is size
		/// minus free space, so 100 and 40 give 60. When either value is null or free space is not
		/// smaller than size, UsedSpace is set to ulong.MaxValue and a warning is logged.
		/// </summary>
		bool GetThisVolumeResult(IDataReader reader, WmiVolumePollerSetting volPollerSetting, out VolumeWmiStatisticsResult result)
		{
			result = new VolumeWmiStatisticsResult();
			var thisVolumeDescriptor = GetVolumeDescriptor(reader);
			if (IsVolumeOfInterest(volPollerSetting, thisVolumeDescriptor))
			{
				var defaultVolumeDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);
				result.VolumeDescriptor = defaultVolumeDescriptor.Encode();
				result.Size = WmiReaderHelper.ReadNullableValue<ulong>(reader, "Size");
			    var freeSpace = WmiReaderHelper.ReadNullableValue<ulong>(reader, "FreeSpace");
                if (result.Size > freeSpace)
                {
                    result.UsedSpace = result.Size - freeSpace;
                }
                else
                {
                    result.UsedSpace = ulong.MaxValue;
                    log.WarnFormat("Skipping Settting Usespace Value for Node:{0} volume:{1} Size:{2} FreeSpace:{3}",
                        Settings.ToString(), volPollerSetting.ToString(), result.Size, freeSpace);
                }
			    result.Outcome = ResultState.Success;
                return true;
			}
			result.StatisticsPolled = false;
			return false;
		}

		/// <summary>
		/// The reader is disposed here. The first matching row ends the scan. With no match, the
		/// last non-matching result, with StatisticsPolled false, is returned, or a fresh result if
		/// there were no rows.
		/// </summary>
		protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
		{
			var result = new VolumeWmiStatisticsResult();
			using (reader)
			{
				while (reader.Read())
				{
					if (GetThisVolumeResult(reader, volPollerSetting, out result))
					{
						return result;
					}
				}
			}
			return result;
		}
		protected override SelectQuery BuildQuery(WmiVolumePollerSetting pollerSettings)
		{
		    return WmiQueryBuilder.GetSelectQuery(
		        "Win32_LogicalDisk",
		        new[]
		        {
                    "Caption", "VolumeName", "VolumeSerialNumber", "Size", "FreeSpace", "DriveType", "MediaType"
		        });
		}
        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            // Created up front so that, if the base poll throws, the performance step still has an
            // object to fill.
            VolumeWmiStatisticsResult result = new VolumeWmiStatisticsResult();
            try
            {
                result = (VolumeWmiStatisticsResult)base.DoPoll(pollerSettings);
            }
            catch (Exception ex)
            {
                log.Error("Cannot poll volume statistics.", ex);
            }
            try
            {
                PollPerformanceData(pollerSettings, result);
            }
            catch (Exception ex)
            {
                log.Error("Cannot poll volume performance.", ex);
            }
            if (!result.StatisticsPolled && !result.PerformancePolled)
            {
                result.Outcome = ResultState.Failed;
            }
            return result;
        }
        private void PollPerformanceData(WmiVolumePollerSetting pollerSettings,
          VolumeWmiStatisticsResult result)
        {
            var query = LogicalDiskPerformanceDataHelper.GetLogicalDiskPerfDataQuery();
            // Escapes the caption for a quoted WQL string. Backslashes are doubled first, so the
            // backslash added before each quote is not doubled again; C:\ becomes C:\\, and null
            // becomes empty.
            var caption = (pollerSettings.Caption ?? String.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            query.AddCondition(String.Format("Name=\"{0}\"", caption), WmiQueryBuilder.WQLConditionType.And);
            log.DebugFormat("Volume performance WMI query {0}", query.QueryString);
            var request = CreateWmiRequest(query);
            using (var connection = GetWmiConnection(request))
            {
                using (var reader = RunPoll(query, connection))
                {
                    LogicalDiskPerformanceDataHelper.ReadLogicalDiskPerfResult(reader, result);
                }
            }
            // Outcome is set to Success here even if the statistics step failed; DoPoll may then
            // change it to Failed.
            result.Outcome = ResultState.Success;
            log.DebugFormat("Result of volume performance data poll: {0}", result);
        }
	}
}
