using System.Collections.Generic;
using System.Data;
using System.Management;
using ValteMex.Common;
using ValteMex.Common.Snmp;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	/// <summary>
	/// WMI volume poller for details (pollerType = V.DETAILS.WMI.MOUNTPOINT).
	/// </summary>
	internal class MountPointDetailsPoller : MountPointPollerBase
	{
        /// <summary>
        /// Poller type. The same poller type must be configured in ORION.
        /// </summary>
        public static readonly string PollerType = "V.Details.WMI.MountPoint";
        /// <summary>
        /// Poller result class name
        /// </summary>
        public static readonly string ResultType = typeof(VolumeWmiDetailsResult).Name;

        /// <summary>
        /// Constructor using shared grouping state.
        /// </summary>
        public MountPointDetailsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, ResultType)
        {
            // The connection itself is not stored here; GetSharedConnection hands each grouped
            // poller a shallow copy of it.
            GroupingStateData = stateData;
        }

        /// <summary>
        /// Without grouping state the poller uses no shared connection from a group.
        /// </summary>
        public MountPointDetailsPoller()
            : base(PollerType, ResultType)
        {

        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiDetailsResult();
        }

		/// <returns>Return detail information of one Mount Point volume record.</returns>
		public static VolumeWmiDetailsResult GetRecordVolumeDetails(IDataReader reader)
		{
			return new VolumeWmiDetailsResult
			{
				VolumeFound = true,
				NewVolumeDescriptor = GetVolumeDescriptor(reader).Encode(),
                VolumeType = VolumeType.MountPoint.ToString(),
				DeviceId = WmiReaderHelper.ReadValue<string>(reader, "DeviceID"),
				Outcome = ResultState.Success
			};
		}

		/// <returns>Return all MountPoint detail information..</returns>
		public static List<VolumeWmiDetailsResult> ReadAllPollResults(IDataReader reader)
		{
			// The count is discarded; this overload exists for callers that only need the results.
			int ignore = 0;

			return ReadAllPollResults(reader, ref ignore);
		}

	    /// <returns>Return all MountPoint detail information..</returns>
		public static List<VolumeWmiDetailsResult> ReadAllPollResults(IDataReader reader, ref int discoveredVolumesCount)
		{
			var mountPointDetailsResults = new List<VolumeWmiDetailsResult>();

			while (reader.Read())
			{
				// Win32_Volume also returns drive-letter and other volumes, so only mount points
				// become results.
				if (IsMountPoint(reader))
				{
					mountPointDetailsResults.Add(GetRecordVolumeDetails(reader));
					// The counter is added to, not reset, so a caller can total counts across
					// several readers.
					++discoveredVolumesCount;
				}
			}
			return mountPointDetailsResults;
		}

		public VolumeWmiDetailsResult ReadResultFromFetchedRecords(List<VolumeWmiDetailsResult> results, WmiVolumePollerSetting volPollerSetting)
		{
		    WmiVolumeIdentifier defaultVolDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);

			// If no fetched record matches, the poll reports ResourceNotFound rather than a
			// partial result.
			var result = new VolumeWmiDetailsResult
					     {
						     VolumeFound = false,
						     Outcome = ResultState.ResourceNotFound
					     };
			foreach (VolumeWmiDetailsResult r in results)
			{
			    // Every match overwrites the result, so with duplicates the last matching record
			    // wins.
			    if (IsVolumeOfInterest(volPollerSetting, WmiVolumeIdentifier.From(r.NewVolumeDescriptor, r.VolumeType)))
			    {
                    // VolumeDescriptor keeps the descriptor built from the settings, while
                    // NewVolumeDescriptor carries the one read from the host, so a caller can
                    // compare the two.
                    result.VolumeDescriptor = defaultVolDescriptor.Encode();
			        result.NewVolumeDescriptor = r.NewVolumeDescriptor;
			        result.VolumeFound = r.VolumeFound;
			        result.VolumeType = r.VolumeType;
			        result.DeviceId = r.DeviceId;
			        result.Outcome = ResultState.Success;
			    }
			}
			return result;
		}

		/// <returns>Return poller result.</returns>
		protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
		{
			List<VolumeWmiDetailsResult> results = ReadAllPollResults(reader);
			return ReadResultFromFetchedRecords(results, volPollerSetting);
		}

		/// <returns>Base query for volumes</returns>
		public static SelectQuery GetVolumeDetailsQuery()
		{
            // DeviceID is selected because GetRecordVolumeDetails reads it.
            return WmiQueryBuilder.GetSelectQuery(
                "Win32_Volume",
                "Caption",
                "Label",
                "SerialNumber",
                "DeviceID"
            );
		}

		/// <returns>Query of polling.</returns>
		protected override SelectQuery BuildQuery(WmiVolumePollerSetting pollerSettings)
		{
            return GetVolumeDetailsQuery();
		}

		/// <summary>
		/// Gets additional information for mount point volumes - partition serial number
		/// mapping to disk drive, etc.
		/// </summary>
		protected override void PollDiskDriveVolumeData(WmiVolumePollerSetting pollerSetting, PollerResultBase result)
		{
			var volumeResult = (VolumeWmiDetailsResult)result;
			// Run Win32_LogicalDisk.DeviceID with intermediate class Win32_LogicalDiskToPartition assoc query
			// to query partition serial number in the poll result
			RelatedObjectQuery query = VolumePollerDetailsHelper.GetLogicalDiskAssociatorsQuery(VolumePollerDetailsHelper.VolumeToLogicalDiskCaption(pollerSetting.Caption));
			log.DebugFormat("Volume WMI logical disk associators query {0}", query.QueryString);
			WmiRequest request = CreateWmiRequest(query);
			// Both associator queries and the SCSI lookups share one connection, so they run
			// against the same host session.
			using (var connection = GetWmiConnection(request))
			{
			    string partitionDeviceId;
			    using (IDataReader reader = RunPoll(query, connection))
			    {
					// Only the first associated partition is used; if none is returned this is
					// null and the next query is built with an empty key.
					partitionDeviceId = VolumePollerDetailsHelper.ReadDeviceId(reader);
			    }

                // Run Win32_DiskPartition.DeviceID with intermediate class Win32_DiskDriveToDiskPartition assoc query
				// to query disk drive device ID in the poll result
				query = VolumePollerDetailsHelper.GetDiskParitionAssociatorsQuery(partitionDeviceId);
				log.DebugFormat("Volume WMI partition associators query {0}", query.QueryString);
                using (IDataReader reader = RunPoll(query, connection))
                {
					VolumePollerDetailsHelper.ReadDiskDriveDetails(reader, volumeResult);
                }

                // The port offset is taken over all disk drives on the host, not only this
                // volume's drive.
                VolumePollerDetailsHelper.PollSCSIPortOffset(this, connection, ref volumeResult);

			    // Controller lookup needs a SCSI interface type; other interfaces keep an empty
			    // SCSIControllerId.
			    if (!string.IsNullOrEmpty(volumeResult.InterfaceType) && 
					EnumHelper.GetMemberFromName<Core.Models.Enums.VolumeInterfaceType>(volumeResult.InterfaceType) == Core.Models.Enums.VolumeInterfaceType.SCSI)
			    {
					VolumePollerDetailsHelper.PollSCSIController(this, connection, ref volumeResult);
			    }
			}
			log.DebugFormat("Result of volume disk data poll: {0}", volumeResult);
        }
	}
}
