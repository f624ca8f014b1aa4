namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// Membership test and count only; callers cannot change the set through this interface.
	/// </summary>
	public interface IReadOnlySet<T> : ICountable<T>
	{
		bool Contains(T item);
	}
}
