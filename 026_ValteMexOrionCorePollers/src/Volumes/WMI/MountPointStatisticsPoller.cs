using System;
using System.Data;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	/// <summary>
	/// WMI volume poller for statistics (pollerType = V.STATISTICS.WMI.MOUNTPOINT).
	/// </summary>
	internal class MountPointStatisticsPoller : MountPointPollerBase
	{
        /// <summary>
        /// Poller type. The same poller type must be configured in ORION.
        /// </summary>
        public static readonly string PollerType = "V.Statistics.WMI.MountPoint";
        /// <summary>
        /// Poller result class name
        /// </summary>
        public static readonly string PollerResultType = typeof(VolumeWmiStatisticsResult).Name;

        /// <summary>
        /// Constructor using shared grouping state.
        /// </summary>
        public MountPointStatisticsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, PollerResultType)
        {
            // Without grouping state the poller uses no shared connection from a group.
            GroupingStateData = stateData;
        }

        public MountPointStatisticsPoller()
            : base(PollerType, PollerResultType)
        {

        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatisticsResult();
        }

		/// <returns>Returns poller result.</returns>
		private bool GetThisVolumeResult(IDataReader reader, WmiVolumePollerSetting volPollerSetting, out VolumeWmiStatisticsResult result)
		{
			result = new VolumeWmiStatisticsResult();

			WmiVolumeIdentifier queriedVolDescriptor = GetVolumeDescriptor(reader);

			// verify if the volume is returned in the result, if not that can be because we've queried on volume by object path
            if (IsVolumeOfInterest(volPollerSetting, queriedVolDescriptor))
            {
                WmiVolumeIdentifier defaultVolDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);
                
				result.VolumeDescriptor = defaultVolDescriptor.Encode();
    
				// Capacity and FreeSpace are nullable, so the comparison below is false when
				// either one is missing.
				result.Size = WmiReaderHelper.ReadNullableValue<UInt64>(reader, "Capacity");
				var freeSpace = WmiReaderHelper.ReadNullableValue<UInt64>(reader, "FreeSpace");

				// Make sure add a check here to cover the extra cases free space > total space
				if (result.Size > freeSpace)
				{
					// For example Capacity 500 and FreeSpace 120 give UsedSpace 380; subtracting
					// only when Size is larger keeps the unsigned value from wrapping.
					result.UsedSpace = result.Size - freeSpace;
				}
				else
				{
					// This is to show 100% as used when total size and free space are equal to zero. 
					result.UsedSpace = UInt64.MaxValue;
					log.WarnFormat("Skipping Settting Usespace Value for Node:{0} volume:{1} Size:{2} FreeSpace:{3}", this.Settings.ToString(), ((volPollerSetting)).ToString(), result.Size, freeSpace);
				}
				result.Outcome = ResultState.Success;
				return true;
			}
			// A non-matching row leaves Outcome unset and marks statistics as not polled, so
			// DoPoll can tell a miss apart from a success.
			result.StatisticsPolled = false;
			return false;
		}

		/// <returns>Returns poller result.</returns>
		protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
		{
            var result = new VolumeWmiStatisticsResult();
			// The reader is disposed here, so callers must not use it afterwards.
			using (reader)
			{
				while (reader.Read())
				{
				    if (GetThisVolumeResult(reader, volPollerSetting, out result))
				    {
				        // Stop at the first matching volume; if none matches, result holds the
				        // last non-matching instance.
				        break;
				    }
				}
			}
			return result;
		}

		/// <returns>Query of polling.</returns>
		protected override SelectQuery BuildQuery(WmiVolumePollerSetting pollerSettings)
		{

            return WmiQueryBuilder.GetSelectQuery(
				"Win32_Volume",
                "Caption",
                "Label",
				"SerialNumber",
				"Capacity",
				"FreeSpace"
            );
		}

		/// <summary>
		/// Poll data from host using WMI query.
		/// </summary>
		protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
		{
			var statisticsResult = new VolumeWmiStatisticsResult();
			// Statistics and performance are polled separately so that a failure in one still
			// leaves the other's data in the result.
			try
			{
				statisticsResult = (VolumeWmiStatisticsResult) base.DoPoll(pollerSettings);
			}
			catch (Exception ex)
			{
				log.Error("Cannot poll mount point statistics.", ex);
			}

            try
            {
                PollPerformanceData(pollerSettings, statisticsResult);
            }
            catch (Exception ex)
            {
                log.Error("Cannot poll mount point performance.", ex);
            }

			// ResourceNotFound is set only when both parts failed; one success is enough to return
			// data.
			if (!statisticsResult.StatisticsPolled && !statisticsResult.PerformancePolled)
			{
				statisticsResult.Outcome = ResultState.ResourceNotFound;
			}
			return statisticsResult;
		}

		/// <summary>
		/// Collects mount point volume performance data. Info such as reads/writes per second, etc...
		/// </summary>
		private void PollPerformanceData(WmiVolumePollerSetting pollerSettings, VolumeWmiStatisticsResult result)
		{
		    SelectQuery query = LogicalDiskPerformanceDataHelper.GetLogicalDiskPerfDataQuery();
			// Caption is inserted into the WQL text unescaped, so a caption holding a double quote
			// would change the query.
			query.AddCondition(String.Format("Name=\"{0}\"", pollerSettings.Caption), WmiQueryBuilder.WQLConditionType.And);

			log.DebugFormat("Mount point performance WMI query {0}", query.QueryString);
			WmiRequest request = CreateWmiRequest(query);
			using (var connection = GetWmiConnection(request))
			{
				using (IDataReader reader = RunPoll(query, connection))
				{
					LogicalDiskPerformanceDataHelper.ReadLogicalDiskPerfResult(reader, result);
				}
			}

            // Outcome is set to found even if the reader returned no rows.
            result.Outcome = ResultState.Success;
			log.DebugFormat("Result of mount point performance data poll: {0}", result);
		}
	}
}
