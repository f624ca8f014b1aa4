/*
 * Inventory result for an SNMP node, pairing its polled details with the names of the poller types
 * found to be supported.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "NodeInventoryResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeInventoryResult : InventoryResultBase
	{
		[DataMember]
		public NodeDetailsResult Details { get; set; }

		[DataMember]
		public IEnumerable<String> PollerTypes { get; set; }

		public NodeInventoryResult()
		{
			Details = null;
			PollerTypes = null;
		}

		/// <summary>
		/// Needs Details, PollerTypes and a non-empty VendorOID; an empty PollerTypes collection
		/// still passes.
		/// </summary>
		public bool Validate()
		{
			return Details != null && PollerTypes != null
				&& !string.IsNullOrEmpty(Details.VendorOID);
		}
	}
}
