/*
 * Status poll result: whether the node responds, the IPAddress involved, whether that address is
 * dynamic, and a DNS name string.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

using ValteMex.Common.Net;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "NodeStatusResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeStatusResult : PollerResultBase
	{
		[DataMember]
		public bool IsResponding { get; set; }

		[DataMember]
		public IPAddress IPAddress { get; set; }

		[DataMember]
		public bool IsDynamic { get; set; }

		[DataMember]
		public string DNS { get; set; }
	}
}
