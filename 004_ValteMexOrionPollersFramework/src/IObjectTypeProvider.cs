/*
 * Looks up a Type by string identifier and enumerates the known types.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IObjectTypeProvider
	{
		Type LookupType(string typeIdentifier);
		IEnumerable<Type> GetObjectTypes();
	}
}
