/*
 * Describes one named, ordered phase of topology building and collects the link providers and
 * new-link filters it runs. Instances come only from the Create factories, which check the name
 * and attach a logging configuration, or an empty one when none is given. Any added provider or
 * filter that also implements ITopologyPhaseActionInit is recorded a second time in the init list,
 * so ProvidersWithInit draws from both kinds. DoCleanup empties all three lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class TopologyPhase : ITopologyPhase
	{
		private readonly List<ITopologyPhaseActionInit> initProviders = new List<ITopologyPhaseActionInit>();
		private readonly List<ILinkProvider> directLinkProviders = new List<ILinkProvider>();
		private readonly List<INewLinksFilter> newLinksFilters = new List<INewLinksFilter>();

		public string Name { get; private set; }
		public int Order { get; private set; }
		public ILoggingConfiguration LoggingConfiguration { get; private set; }

		private TopologyPhase(String name, int order)
		{
			Name = name;
			Order = order;
		}

		public static TopologyPhase Create(String name, int order)
		{
			// Null and empty names are rejected here with ArgumentNullException before the call
			// reaches the overload, which checks the name again.
			if (String.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			return Create(name, order, ValteMex.Orion.Topology.Framework.Engine.LoggingConfiguration.CreateEmpty());
		}

		public static TopologyPhase Create(String name, int order, ILoggingConfiguration logCfg)
		{
			ParameterCheck.IsNonEmptyString(name, "name");
			ParameterCheck.IsNotNull(logCfg, "logCfg");

			var phase = new TopologyPhase(name, order) { LoggingConfiguration = logCfg };
			return phase;
		}

		/// <summary>
		/// Returns the backing list itself, so callers see later additions and the clearing done by
		/// DoCleanup.
		/// </summary>
		public IEnumerable<ILinkProvider> DirectLinkProviders
		{
			get { return directLinkProviders; }
		}

		public IEnumerable<ITopologyPhaseActionInit> ProvidersWithInit
		{
			get { return initProviders; }
		}

		public IEnumerable<INewLinksFilter> NewLinkFilters
		{
			get { return newLinksFilters; }
		}

		public void DoCleanup()
		{
			directLinkProviders.Clear();
			initProviders.Clear();
			newLinksFilters.Clear();
		}

		public void AddDirectLinkProviders(ILinkProvider action)
		{
			// The cast yields null when the provider does not implement ITopologyPhaseActionInit,
			// and the result is passed on to the init list as it is.
			initProviders.AddWithNullCheck(action as ITopologyPhaseActionInit);
			directLinkProviders.AddWithNullCheck(action);
		}

		public void AddNewLinkFilter(INewLinksFilter action)
		{
			initProviders.AddWithNullCheck(action as ITopologyPhaseActionInit);
			newLinksFilters.AddWithNullCheck(action);
		}

		public override string ToString()
		{
			return String.Format("{0}, {1} link providers, {2} filters", Name, DirectLinkProviders.Count(), NewLinkFilters.Count());
		}
	}
}
