using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// Derives further links from a link a provider found.
	/// </summary>
	public interface ILinkMapper
	{
		IEnumerable<ILinkTo> Map(ILinkTo link);
	}
}
