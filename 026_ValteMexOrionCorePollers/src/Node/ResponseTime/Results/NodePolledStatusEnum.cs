/*
 * Up or down status of a polled node, marked as a data contract with the explicit values 1 and 2.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results
{
    [DataContract(Name = "NodePolledStatusEnum")]
	public enum NodePolledStatusEnum : int
	{
        [EnumMember]
		Up = 1,
        [EnumMember]
		Down = 2
	}

}
