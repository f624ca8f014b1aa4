/*
 * Windows uptime result with last boot time, the node's local time and the poll timestamp; with no
 * constructor, unset values stay DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "WinNodeUptimeResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class WinNodeUptimeResult : PollerResultBase
	{
		[DataMember]
		public DateTime LastBoot { get; set; }

		[DataMember]
		public DateTime LocalTime { get; set; }

		[DataMember]
		public DateTime Timestamp { get; set; }
	}
}
