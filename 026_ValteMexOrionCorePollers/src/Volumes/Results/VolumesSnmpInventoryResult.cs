/*
 * Inventory result listing the volumes discovered over SNMP; the constructor starts an empty list
 * so volumes can be added right after construction.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Pollers.Framework;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumesSnmpInventoryResult")]
	public class VolumesSnmpInventoryResult : InventoryResultBase
	{
		[DataMember]
		public List<DiscoveredVolume> Volumes { get; set; }
		public VolumesSnmpInventoryResult()
		{
			Volumes = new List<DiscoveredVolume>();
		}
	}
}
