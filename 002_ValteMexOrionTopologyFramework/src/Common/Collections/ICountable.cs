namespace ValteMex.Orion.Topology.Framework.Common.Collections
{
	/// <summary>
	/// Size of a collection, for types that otherwise expose only reads.
	/// </summary>
	public interface ICountable
	{
		int Count { get; }
	}
}
