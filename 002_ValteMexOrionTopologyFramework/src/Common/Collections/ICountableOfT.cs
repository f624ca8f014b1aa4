using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// A sequence that knows its count without being enumerated.
	/// </summary>
	public interface ICountable<T> : ICountable, IEnumerable<T>
	{
	}
}
