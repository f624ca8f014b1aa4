/*
 * Returns the macro parser plugins this provider supplies.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.MacroParsing;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IMacroParserPluginsProvider
	{
		IEnumerable<IMacroParserPlugin> GetPlugins();
	}
}
