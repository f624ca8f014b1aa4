/*
 * Holds one threshold definition with three float levels (Warning, High and Maximum), plus a unit
 * string and a type ID. This code does not enforce any ordering between the three levels.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class Threshold
	{
		[DataMember]
		public long ThresholdId { get; set; }
		[DataMember]
		public int TypeID { get; set; }
		[DataMember]
		public float Warning { get; set; }
		[DataMember]
		public float High { get; set; }
		[DataMember]
		public float Maximum { get; set; }
		[DataMember]
		public string Unit { get; set; }
	}
}
