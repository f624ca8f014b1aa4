/*
 * Router inventory result holding the device's IP forwarding flag and its subnets;
 * RouterSnmpInventory puts an empty list here when forwarding is off.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "RouterInventoryResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class RouterInventoryResult : InventoryResultBase
	{
		[DataMember]
		public bool IpForwarding { get; set; }

		[DataMember]
		public List<Subnet> Subnets { get; set; }
	}
}
