/*
 * A serializable record that maps a port ID to an interface index, with an optional VLAN and a
 * port type; its contract name is NodePortsMapItem.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "NodePortsMapItem", Namespace = InformationServiceConstants.Namespace)]
	public class PortInterfaceMapItem
	{
		[DataMember]
		public int PortID { get; set; }

		[DataMember]
		public int IfIndex { get; set; }

		[DataMember]
		public int? VlanID { get; set; }

		[DataMember]
		public VlanPortType PortType { get; set; }

		public override string ToString()
		{
			// A missing VlanID prints as the literal text null, not as an empty field.
			return string.Format("PortID: {0}, IfIndex: {1}, VlanID: {2}, PortType: {3}"
				, PortID
				, IfIndex
				, VlanID.HasValue ? Convert.ToString(VlanID.Value) : "null"
				, PortType);
		}
	}
}
