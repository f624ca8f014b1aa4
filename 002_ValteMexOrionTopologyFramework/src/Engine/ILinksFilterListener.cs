namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Told about every link a filter removes or moves.
	/// </summary>
	public interface ILinksFilterListener
	{
		void FilterApplied(LinksFilterListenerInfo linkInfo);
	}
}
