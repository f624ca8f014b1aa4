/*
 * Replaces macros in message text using its plugins, context and legacy parser, lists macros and
 * picker definitions for a context, and formats values by formatter and data type; it is
 * disposable.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.MacroParsing;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IMacroParser : System.IDisposable
	{
		IEnumerable<IMacroParserPlugin> AvailableMacroParserPlugins { get; }
		MacroContext Context { get; set; }
		ILegacyMacroParser LegacyMacroParser { get; set; }
		string ParseMacros(string messageWithMacros);
		IEnumerable<MacroDefinition> GetMacros(MacroContext context);
		IEnumerable<MacroPickerDefinition> GetMacroPickerDefinition(MacroContext context);
		string FormatValue(string formatter, string value, string dataType);
	}
}
