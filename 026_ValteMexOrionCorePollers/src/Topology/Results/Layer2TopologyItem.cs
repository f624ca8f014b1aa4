/*
 * A serializable record for one layer 2 forwarding entry: a MAC address seen on a port, with a
 * numeric status and an optional VLAN.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "Layer2TopologyItem", Namespace = InformationServiceConstants.Namespace)]
	public class Layer2TopologyItem
	{
		[DataMember]
		public int Port { get; set; }

		/// <summary>
		/// On the wire this member is named MAC, so serialized data must use that name.
		/// </summary>
		[DataMember(Name = "MAC")]
		public string MacAddress { get; set; }

		[DataMember]
		public int Status { get; set; }

		/// <summary>
		/// Null means no VLAN was reported, and ToString then prints an empty VLAN field.
		/// </summary>
		[DataMember]
		public int? VlanId { get; set; }

		public override string ToString()
		{
			return string.Format("MAC: {0}, Port: {1}, Status: {2}, VLAN: {3}", MacAddress, Port, Status, VlanId);
		}
	}
}
