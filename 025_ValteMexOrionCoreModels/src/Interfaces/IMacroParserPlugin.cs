using System.Collections.Generic;
using ValteMex.Orion.Core.Models.MacroParsing;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IMacroParserPlugin
	{
		/// <summary>
		/// Must be a unique string across all plugins.
		/// It is recommended that you use the CLR namespace you are deriving your plugin in.
		/// </summary>
		string PluginID { get; }
		/// <summary>
		/// Context is settable, yet GetAvailableMacroVariables takes its context as an argument.
		/// </summary>
		MacroContext Context { get; set; }
		/// <summary>
		/// Resolves a whole batch of variables in one call and returns a sequence, not a keyed map.
		/// </summary>
		IEnumerable<MacroResult> ResolveMacros(IEnumerable<MacroVariable> variables);
		IEnumerable<MacroDefinition> GetAvailableMacroVariables(MacroContext context);
	}
}
