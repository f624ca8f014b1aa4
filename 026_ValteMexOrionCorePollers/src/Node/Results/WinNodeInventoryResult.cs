/*
 * Inventory result for a Windows node, pairing its details with the supported poller type names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "WinNodeInventoryResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class WinNodeInventoryResult : InventoryResultBase
	{
		[DataMember]
		public WinNodeDetailsResult Details { get; set; }

		[DataMember]
		public IEnumerable<String> PollerTypes { get; set; }

		public WinNodeInventoryResult()
		{
			Details = null;
			PollerTypes = null;
		}

		/// <summary>
		/// Valid only with Details, PollerTypes and Details.Version set; this check rests on
		/// Version instead of the VendorOID that NodeInventoryResult requires.
		/// </summary>
		public bool Validate()
		{
			return Details != null && PollerTypes != null
				&& Details.Version != null;
		}
	}
}
