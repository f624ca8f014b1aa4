/*
 * Combinable node status bits, with the same values as the first eight NetObjectStatus members.
 */
using System;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Flags]
	public enum DiscoveryNodeStatus
	{
		Nothing,
		Imported = 1,
		Changed = 2,
		Ignored = 4,
		NotIgnored = 8,
		NotImported = 16,
		Scheduled = 32,
		Manual = 64
	}
}
