using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface ITopologyPhase
	{
		string Name { get; }
		/// <summary>
		/// Number used to rank this phase among the others; the interface itself sets no range for
		/// it.
		/// </summary>
		int Order { get; }
		ILoggingConfiguration LoggingConfiguration { get; }

		IEnumerable<ILinkProvider> DirectLinkProviders { get; }
		IEnumerable<ITopologyPhaseActionInit> ProvidersWithInit { get; }
		IEnumerable<INewLinksFilter> NewLinkFilters { get; }

		void DoCleanup();
	}
}
