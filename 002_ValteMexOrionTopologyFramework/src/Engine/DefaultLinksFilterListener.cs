/*
 * Supplies an internal link-filter listener whose FilterApplied callback ignores every
 * notification it gets.
 */
namespace ValteMex.Orion.Topology.Framework.Engine
{
	internal sealed class DefaultLinksFilterListener : ILinksFilterListener
	{
		#region ILinksFilterListener Members

		public void FilterApplied(LinksFilterListenerInfo linkInfo)
		{ }

		#endregion
	}
}
