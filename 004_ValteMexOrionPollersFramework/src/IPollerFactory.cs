/*
 * Creates a poller by type name, resolves a name to its Type, or creates several pollers from a
 * pollerTypeRegex string.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerFactory
	{
		IPoller CreatePoller(string polerType);

		Type GetPollerTypeByName(string pollerType);

		IEnumerable<IPoller> CreatePollers(string pollerTypeRegex);
	}
}
