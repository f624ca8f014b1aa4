/*
 * Polls Win32_LogicalDisk over WMI for volume identity details and picks the row that matches a
 * configured volume. ReadPollResults turns every reader row into a VolumeWmiDetailsResult through
 * ReadAllPollResults and GetRecordVolumeDetails. ReadResultFromFetchedRecords then keeps the row
 * whose descriptor and type the settings mark as of interest. The static members let other code
 * run the same query and row parsing without an instance. PollDiskDriveVolumeData follows
 * associator queries on one WMI connection, from logical disk to partition to disk drive, and adds
 * SCSI port data and, for SCSI interfaces, controller data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Management;
using ValteMex.Common;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	internal class NativeVolumeDetailsPoller : NativeVolumePollerBase
    {
		public static readonly string PollerType = "V.Details.WMI.NativeVolume";
		public static readonly string ResultType = typeof (VolumeWmiDetailsResult).Name;
		/// <summary>
		/// Stores the grouping state in the base class member; the parameterless constructor leaves
		/// it unset.
		/// </summary>
		public NativeVolumeDetailsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, ResultType)
		{
			GroupingStateData = stateData;
		}
		public NativeVolumeDetailsPoller() : base(PollerType, ResultType)
		{}
		protected override PollerResultBase CreateResultInstance()
		{
			return new VolumeWmiDetailsResult();
		}

		/// <summary>
		/// Reads only the reader's current row, so it must follow a Read that returned true.
		/// DriveType is read as required, MediaType may be null, and together they map to the name
		/// stored in VolumeType.
		/// </summary>
		public static VolumeWmiDetailsResult GetRecordVolumeDetails(IDataReader reader)
		{
			var volumeResult = new VolumeWmiDetailsResult
			{
				VolumeFound = true,
				NewVolumeDescriptor = GetVolumeDescriptor(reader).Encode()
			};
		    var driveType = WmiReaderHelper.ReadValue<uint>(reader, "DriveType");
		    var mediaType = WmiReaderHelper.ReadNullableValue<uint>(reader, "MediaType");
			volumeResult.VolumeType = WmiVolumeHelper.GetDriveType(driveType, mediaType).ToString();
		    volumeResult.DeviceId = WmiReaderHelper.ReadValue<string>(reader, "DeviceID");
			volumeResult.Outcome = ResultState.Success;
			return volumeResult;
		}

        public static List<VolumeWmiDetailsResult> ReadAllPollResults(IDataReader reader)
        {
            int discoveredVolumesCount = 0;
            return ReadAllPollResults(reader, ref discoveredVolumesCount);
        }

		/// <summary>
		/// Adds one to the caller's counter per row without resetting it, so repeated calls keep a
		/// running total; the one-argument overload discards the count.
		/// </summary>
		public static List<VolumeWmiDetailsResult> ReadAllPollResults(IDataReader reader, ref int discoveredVolumesCount)
		{
			var results = new List<VolumeWmiDetailsResult>();
			while (reader.Read())
			{
				results.Add(GetRecordVolumeDetails(reader));
			    discoveredVolumesCount++;
			}

			return results;
		}

		/// <summary>
		/// Starts from a failed, not-found result, so an empty list or no match yields Failed. The
		/// loop does not stop at a match, so when several rows match, the last one's values remain.
		/// VolumeDescriptor gets the descriptor built from the settings, while NewVolumeDescriptor
		/// keeps the one read from WMI.
		/// </summary>
		public VolumeWmiDetailsResult ReadResultFromFetchedRecords(List<VolumeWmiDetailsResult> results,
			WmiVolumePollerSetting volPollerSetting)
		{
			var defaultVolumeDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);

			var returnResult = new VolumeWmiDetailsResult
			{
				VolumeFound = false,
				Outcome = ResultState.Failed
			};

			foreach (var result in results)
			{
				var thisVolumeDescriptor = WmiVolumeIdentifier.From(result.NewVolumeDescriptor, result.VolumeType);
				if (IsVolumeOfInterest(volPollerSetting, thisVolumeDescriptor))
				{
					returnResult.VolumeDescriptor = defaultVolumeDescriptor.Encode();
					returnResult.NewVolumeDescriptor = result.NewVolumeDescriptor;
					returnResult.VolumeFound = result.VolumeFound;
					returnResult.VolumeType = result.VolumeType;
					returnResult.DeviceId = result.DeviceId;
					returnResult.Outcome = ResultState.Success;
				}				
			}
			return returnResult;
		}
		protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
		{
            List<VolumeWmiDetailsResult> results = ReadAllPollResults(reader);
            return ReadResultFromFetchedRecords(results, volPollerSetting);
		}
		/// <summary>
		/// Unlike the statistics query, this field list includes DeviceID, which
		/// GetRecordVolumeDetails reads.
		/// </summary>
		public static SelectQuery GetVolumeDetailsQuery()
		{
			return WmiQueryBuilder.GetSelectQuery(
				"Win32_LogicalDisk",
				new[]
				{
					"Caption", "VolumeName", "VolumeSerialNumber", "Size", "FreeSpace", "DriveType", "MediaType", "DeviceID"
				});
		}
		protected override SelectQuery BuildQuery(WmiVolumePollerSetting pollerSettings)
		{
			return GetVolumeDetailsQuery();
		}
		/// <summary>
		/// The first reader yields the device ID that builds the partition query; it is disposed
		/// before the second query runs on the same connection.
		/// </summary>
		protected override void PollDiskDriveVolumeData(WmiVolumePollerSetting pollerSetting, PollerResultBase result)
		{
			var res = (VolumeWmiDetailsResult) result;
			var query = VolumePollerDetailsHelper.GetLogicalDiskAssociatorsQuery(pollerSetting.Caption);
			log.DebugFormat("Volume WMI logical disk associators query {0}", query.QueryString);

			var request = CreateWmiRequest(query);
			using (var connection = GetWmiConnection(request))
			{
				using (var reader = RunPoll(query, connection))
				{
					var name = VolumePollerDetailsHelper.ReadDeviceId(reader);
					query = VolumePollerDetailsHelper.GetDiskParitionAssociatorsQuery(name);
					log.DebugFormat("Volume WMI partition associators query {0}", query.QueryString);
				}
				using (var reader = RunPoll(query, connection))
				{
					VolumePollerDetailsHelper.ReadDiskDriveDetails(reader, res);
				}
				VolumePollerDetailsHelper.PollSCSIPortOffset(this, connection, ref res);
				// Controller data is fetched only when the interface type read from the disk drive
				// names the SCSI member.
				if (!String.IsNullOrEmpty(res.InterfaceType) &&
					 EnumHelper.GetMemberFromName<VolumeInterfaceType>(res.InterfaceType)
					 == VolumeInterfaceType.SCSI)
				{
					VolumePollerDetailsHelper.PollSCSIController(this, connection, ref res);
				}
			}
			log.DebugFormat("Result of volume disk data poll: {0}", res);
		}
	}
}
