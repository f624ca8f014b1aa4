/*
 * Reports physical memory as a volume with the fixed caption Physical Memory and type RAM. DoPoll
 * ignores its settings argument and runs the Windows memory poller over the shared WMI connection
 * with this poller's globals, settings and credentials. It then converts the memory result into a
 * volume result under a descriptor encoded from the caption alone.
 */
using System;
using System.Management;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Core.Pollers.Memory.WMI;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	internal class VolumePhysicalMemoryDetailsPoller : VolumePollerBase
    {
		/// <summary>
		/// Holds the same encoding DoPoll computes on each poll; VolumeCaption is a constant, so
		/// using it before its declaration is valid.
		/// </summary>
		public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode(VolumeCaption, null, null);
		public static readonly string PollerType = "V.Status.WMI.PhysicalMemoryVolume";
		public static readonly string PollerResultType = typeof (VolumeWmiStatusResult).Name;

		public const string VolumeCaption = "Physical Memory";
		public const string VolumeType = "RAM";

	    public VolumePhysicalMemoryDetailsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, PollerResultType)
		{
			GroupingStateData = stateData;
		}
		public VolumePhysicalMemoryDetailsPoller() : base(PollerType, PollerResultType)
		{}


		protected override PollerResultBase CreateResultInstance()
		{
			return new VolumeWmiStatusResult();
		}
		protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
		{
			var defaultVolumeDescriptor = VolumePropertiesHelper.Encode(VolumeCaption, null, null);

			var memResult = (BasicMemoryResult)new WmiMemoryWindowsPoller(GetSharedConnection())
				.DoPoll(Globals, Settings, null, Credentials);
		    return VolumeWmiDetailsResult.CopyFromMemoryResult(defaultVolumeDescriptor, VolumeType, memResult);
		}
	}
}
