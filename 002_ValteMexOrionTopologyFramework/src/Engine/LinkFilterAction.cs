/*
 * Names the two outcomes a link filter can report for a link.
 */
namespace ValteMex.Orion.Topology.Framework.Engine
{
	public enum LinkFilterAction
	{
		Removed,
		Moved
	}
}
