namespace ValteMex.Orion.Topology.Framework.Common
{
	/// <summary>
	/// Returns the item when it is acceptable, otherwise null.
	/// </summary>
	public interface IValidator<T>
	{
		T Check(T item);
	}
}
