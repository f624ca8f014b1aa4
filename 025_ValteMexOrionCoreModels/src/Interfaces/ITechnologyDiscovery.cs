/*
 * Adds parent type, icon and tree order for discovery.
 */
using System;

namespace ValteMex.Orion.Core.Models.Interfaces
{
    public interface ITechnologyDiscovery : ITechnology
	{
		Type ParentType { get; }
		string Icon { get; }
		int TreeOrder { get; }
	}
}
