/*
 * Runs an action, or renders an HTML simulation of it, from a definition and context under a
 * cancellation token, and exposes a time-out the caller can read.
 */
using ValteMex.Orion.Core.Models.Actions.Contexts;
using System;
using System.Threading;
using ValteMex.Orion.Common;
using IServiceProvider = ValteMex.Orion.Common.IServiceProvider;

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionExecutor : IAction
	{
		void Execute(IServiceProvider serviceProvider, ActionDefinition definition,
			ActionContextBase context, CancellationToken cancellationToken);

		string GetSimulationHtml(IServiceProvider serviceProvider, ActionDefinition definition,
			ActionContextBase context, CancellationToken cancellationToken);

		TimeSpan TimeOut { get; }
	}
}
