/*
 * Reports virtual memory as a volume with the fixed caption Virtual Memory and type VirtualMemory.
 * DoPoll ignores its settings argument and runs the virtual memory poller over the shared WMI
 * connection with this poller's globals, settings and credentials. It then converts the
 * BasicMemoryResult into a volume result keyed by a descriptor encoded from the caption with no
 * other parts.
 */
using System;
using System.Management;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Core.Pollers.Memory.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	internal class VolumeVirtualMemoryDetailsPoller : VolumePollerBase
    {
	    public WmiConnection Connection { get; set; }

		public static readonly string VolumeDescriptor = VolumePropertiesHelper.Encode(VolumeCaption, null, null);
		public static readonly string PollerType = "V.Status.WMI.VirtualMemoryVolume";
		public static readonly string PollerResultType = typeof (VolumeWmiStatusResult).Name;

		public const string VolumeCaption = "Virtual Memory";
		public const string VolumeType = "VirtualMemory";
		public VolumeVirtualMemoryDetailsPoller(VolumeGroupingStateData stateData)
			: base(PollerType, PollerResultType)
		{
			GroupingStateData = stateData;
		}
		public VolumeVirtualMemoryDetailsPoller() : base(PollerType, PollerResultType)
		{}


		protected override PollerResultBase CreateResultInstance()
		{
			return new VolumeWmiStatusResult();
		}
		/// <summary>
		/// The descriptor is encoded from the caption with null for the other two parts, matching
		/// the static VolumeDescriptor field, so each poll reports under the same identity.
		/// </summary>
		protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
		{
			var defaultVolumeDescriptor = VolumePropertiesHelper.Encode(VolumeCaption, null, null);

		    var memResult = (BasicMemoryResult) new WmiMemoryVirtualPoller(GetSharedConnection())
		                       .DoPoll(Globals, Settings, null, Credentials);
		    return VolumeWmiDetailsResult.CopyFromMemoryResult(defaultVolumeDescriptor, VolumeType, memResult);
		}
	}
}
