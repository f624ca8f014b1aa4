/*
 * Loads an action's settings from its definition with a macro parser, and describes them.
 */
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{
	public interface IActionConfiguration
	{
		string ActionTypeID { get; }
		void Load(ActionDefinition action, IMacroParser macroParser);
		string GetDescription();
	}
}
