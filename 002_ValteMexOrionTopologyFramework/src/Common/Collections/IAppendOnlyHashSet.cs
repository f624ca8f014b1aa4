namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// A set that can only grow.
	/// </summary>
	public interface IAppendOnlyHashSet<T> : IReadOnlySet<T>
	{
		void Add(T item);
	}
}
