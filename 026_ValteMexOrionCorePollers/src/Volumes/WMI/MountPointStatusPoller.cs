using System.Data;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;
using System;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	/// <summary>
	/// WMI volume poller for hardware status (pollerType = V.STATUS.WMI.MOUNTPOINT).
	/// </summary>
	internal class MountPointStatusPoller : MountPointPollerBase
	{
        /// <summary>
        /// Poller type. The same poller type must be configured in ORION.
        /// </summary>
        public static readonly string PollerType = "V.Status.WMI.MountPoint";
        /// <summary>
        /// Poller result class name
        /// </summary>
        public static readonly string PollerResultType = typeof(VolumeWmiStatusResult).Name;

        /// <summary>
        /// Constructor using shared grouping state.
        /// </summary>
        public MountPointStatusPoller(VolumeGroupingStateData stateData)
			: base(PollerType, PollerResultType)
        {
            // Without grouping state the poller uses no shared connection from a group.
            GroupingStateData = stateData;
        }

        public MountPointStatusPoller()
            : base(PollerType, PollerResultType)
        {

        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VolumeWmiStatusResult();
        }
	    
        /// <returns>Returns poller result.</returns>
		private bool GetThisVolumeResult(IDataReader reader, WmiVolumePollerSetting volPollerSetting, out VolumeWmiStatusResult result)
		{
			result = new VolumeWmiStatusResult();

			WmiVolumeIdentifier queriedVolDescriptor = GetVolumeDescriptor(reader);

			// verify if the volume is returned in the result, if not that can be because we've queried on volume by object path
            if (IsVolumeOfInterest(volPollerSetting, queriedVolDescriptor))
            {
                WmiVolumeIdentifier defaultVolDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting);
                
				result.VolumeDescriptor = defaultVolDescriptor.Encode();
              
                // Capacity is read but not used; the status comes only from the volume being
                // present.
                var size = WmiReaderHelper.ReadNullableValue<UInt64>(reader, "Capacity");
				// Status is true whenever the volume appears in the Win32_Volume results.
				result.Status = true;
				result.Outcome = ResultState.Success;
				return true;
			}
			return false;
		}

		/// <returns>Returns poller result.</returns>
		protected override PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting)
		{
		    VolumeWmiStatusResult result;
			// The reader is disposed here, so callers must not use it afterwards.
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

		    // If no row matches, the result still carries the descriptor from the settings, so the
		    // missing volume can be identified.
		    result = new VolumeWmiStatusResult
		               {
		                   VolumeDescriptor = CreateDefaultVolumeDescriptor(volPollerSetting).Encode(),
		                   Status = false,
		                   Outcome = ResultState.ResourceNotFound
		               };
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
				"Capacity"
            );
		}
	}
}
