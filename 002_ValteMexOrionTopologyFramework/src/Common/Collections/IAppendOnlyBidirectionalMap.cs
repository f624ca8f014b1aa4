using System;

namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// The only change this interface offers is adding a pair; nothing here removes one.
	/// </summary>
	public interface IAppendOnlyBidirectionalMap<TSource, TDest> : IReadOnlyBidirectionalMap<TSource, TDest>
		where TSource : IEquatable<TSource>
		where TDest : IEquatable<TDest>
	{
		void AddSourceToDestination(TSource source, TDest destination);
	}
}
