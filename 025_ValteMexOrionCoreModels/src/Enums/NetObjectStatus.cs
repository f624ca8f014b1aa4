/*
 * Combinable status bits for discovered objects; for example, Imported | Changed is 3.
 */
using System;

namespace ValteMex.Orion.Core.Models.Enums
{
	[Flags]
	public enum NetObjectStatus
	{
		Nothing,
		Imported = 1,
		Changed = 2,
		Ignored = 4,
		NotIgnored = 8,
		NotImported = 16,
		Scheduled = 32,
		Manual = 64,
		NeedUpdate = 128,
		Managed = 256,
		Duplicate = 512
	}
}
