using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// Many-to-many map that answers lookups in both directions.
	/// </summary>
	public interface IReadOnlyBidirectionalMap<TSource, TDest>
		where TSource : IEquatable<TSource>
		where TDest : IEquatable<TDest>
	{
		IReadOnlySet<TDest> GetValuesForSource(TSource source);
		IReadOnlySet<TSource> GetValuesForDestination(TDest dest);
		IEnumerable<KeyValuePair<TSource, TDest>> EnumeratePairs();
		bool Any();
	}
}
