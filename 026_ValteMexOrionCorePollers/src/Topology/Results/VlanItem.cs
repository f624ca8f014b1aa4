using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	/// <summary>
	/// The contract name "NodeVlansItem" differs from the class name; keep it so stored or
	/// exchanged data still matches.
	/// </summary>
	[Serializable]
	[DataContract(Name = "NodeVlansItem", Namespace = InformationServiceConstants.Namespace)]
	public class VlanItem
	{
		[DataMember]
		public int VlanID { get; set; }

		[DataMember]
		public string VlanName { get; set; }

		/// <summary>
		/// Could be IfIndex for VLAN interface. Or maximum value Unsigned32, which denote the unknown IfIndex for a lack of ability.
		/// </summary>
		[DataMember]
		public int? VlanIfIndex { get; set; }

		[DataMember]
		public VlanStatus VlanStatus { get; set; }

		[DataMember]
		public string VlanTag { get; set; }

		/// <summary>
		/// Prints "null" for a missing interface index instead of an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format("VLANID: {0}, Name: {1}, Status: {2}, IfIndex: {3}, Tag: {4} "
				, VlanID
				, VlanName
				, VlanStatus
				, VlanIfIndex.HasValue ? VlanIfIndex.Value.ToString() : "null"
				, VlanTag);
		}
	}
}
