/*
 * Bit flags that choose which data a response-time poll gathers. Each member uses its own bit, so
 * values combine with bitwise OR, and the data-contract attributes let them be serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings
{
	[Flags]
    [DataContract(Name = "PolledDataFlags", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public enum PolledDataFlags
	{
        [EnumMember]
	    None            = 0x01,
        [EnumMember]
		ResponseTime    = 0x02,
        [EnumMember]
		Status          = 0x04
	}
}
