/*
 * VLAN port modes; Undefined shares Unknown's value, 0.
 */
namespace ValteMex.Orion.Core.Models.Enums
{
	public enum VlanPortType
	{
		Unknown = 0,
		Access = 1,
		Trunk = 2,
		Hybrid = 3,
		Tagged = 4,
		Untagged = 5,
		Undefined = Unknown
	}
}
