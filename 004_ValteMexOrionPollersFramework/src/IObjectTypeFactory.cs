/*
 * Maps string type identifiers to a Type or a new instance, and lists the available types.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IObjectTypeFactory
	{
		object CreateObjectInstance(string typeIdentifier);
		Type GetObjectTypeByName(string typeIdentifier);
		IEnumerable<Type> GetObjectTypes();
	}
}
