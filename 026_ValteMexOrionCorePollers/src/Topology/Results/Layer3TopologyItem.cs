/*
 * A serializable record for one layer 3 entry that ties an interface index to a MAC address, an IP
 * address and a numeric type.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.InformationSolutions;

namespace ValteMex.Orion.Core.Pollers.Topology.Results
{
	[Serializable]
	[DataContract(Name = "Layer3TopologyItem", Namespace = InformationServiceConstants.Namespace)]
	public class Layer3TopologyItem
	{
		[DataMember]
		public int IfIndex { get; set; }

		/// <summary>
		/// The wire names are MAC and IP, not the property names.
		/// </summary>
		[DataMember(Name = "MAC")]
		public string MacAddress { get; set; }

		[DataMember(Name = "IP")]
		public string IpAddress { get; set; }

		[DataMember]
		public int Type { get; set; }
		
		public override string ToString()
		{
			// ToString prints IfIndex under the label Port.
			return string.Format("MAC: {0}, IP: {1}, Port: {2}, Type: {3}", MacAddress, IpAddress, IfIndex, Type);
		}
	}
}
