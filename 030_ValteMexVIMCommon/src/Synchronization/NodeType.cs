/*
 * Synchronization node kinds with explicit numbers 0 to 3. Changing an EnumMember Value string
 * changes the serialized contract.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
	[DataContract(Name = "NodeType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum NodeType
	{
		[EnumMember(Value = "Unknown")] Unknown = 0,
		[EnumMember(Value = "EsxHost")] EsxHost = 1,
		[EnumMember(Value = "VCenter")] VCenter = 2,
		[EnumMember(Value = "HyperV")] HyperV = 3
	}
}
