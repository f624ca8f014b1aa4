/*
 * Implements IMacroParser without replacing any macros. ParseMacros and FormatValue return their
 * input text unchanged. The plugin, macro and picker queries return null, so callers must check
 * for null before enumerating them.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	internal class RawMacroParser : IMacroParser
	{
		public IEnumerable<IMacroParserPlugin> AvailableMacroParserPlugins
		{
			get { return null; }
		}

		public MacroContext Context { get; set; }

		public ILegacyMacroParser LegacyMacroParser { get; set; }

		public string ParseMacros(string messageWithMacros)
		{
			return messageWithMacros;
		}

		public IEnumerable<MacroDefinition> GetMacros(MacroContext context)
		{
			return null;
		}

        public IEnumerable<MacroPickerDefinition> GetMacroPickerDefinition(MacroContext context)
        {
            return null;
        }

		/// <summary>
		/// The formatter and dataType arguments are ignored.
		/// </summary>
		public string FormatValue(string formatter, string value, string dataType)
		{
			return value;
		}			
		
		public void Dispose()
		{
		}
	}
}
