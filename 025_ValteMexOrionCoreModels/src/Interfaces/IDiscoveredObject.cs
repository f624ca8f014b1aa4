/*
 * A node in the discovered-object tree: parent and child links, a child test, selection state, and
 * root and resource flags.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObject
	{
		string DisplayName { get; }
		bool IsChildOf(IDiscoveredObject parent);
		bool IsListedAsResource { get; }
		bool IsRootObject { get; }
		IDiscoveredObject Parent { get; set; }
		List<IDiscoveredObject> Children { get; }
		bool IsSelected { get; set; }
	}
}
