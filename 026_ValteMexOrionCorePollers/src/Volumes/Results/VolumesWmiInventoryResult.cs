/*
 * Inventory result for WMI volume discovery, carrying the discovered volumes and the poller types
 * that apply to them.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Pollers.Framework;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumesWmiInventoryResult")]
	public class VolumesWmiInventoryResult : InventoryResultBase
	{
		[DataMember]
		public List<DiscoveredVolume> Volumes { get; set; }
		[DataMember]
		public IEnumerable<string> PollerTypes { get; set; }
		public VolumesWmiInventoryResult()
		{
			Volumes = new List<DiscoveredVolume>();
		}

		/// <summary>
		/// True only when both collections are present; PollerTypes has no default, so it must be
		/// set, even to an empty sequence, for this to pass.
		/// </summary>
		public bool Validate()
		{
			return Volumes != null && PollerTypes != null;
		}
	}
}
