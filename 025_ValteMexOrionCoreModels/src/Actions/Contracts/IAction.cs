/*
 * Gives an action its type ID; executors and method invokers extend it.
 */
using ValteMex.Orion.Core.Models.Actions.Contexts;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IAction
	{
		string ActionTypeID { get; }
	}
}
