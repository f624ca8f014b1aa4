/*
 * Abstract data-contract result with no members of its own; it is the constraint on TResult in
 * both declarative poller bases.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework.Declarative
{
	[Serializable]
	[DataContract(Name = "DeclarativePollerResultBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public abstract class DeclarativePollerResultBase : PollerResultBase
	{
	}
}
