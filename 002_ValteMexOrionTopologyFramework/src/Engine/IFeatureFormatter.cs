using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface IFeatureFormatter
	{
		/// <summary>
		/// Two renderings of a feature: an object for a property grid and text lines for the log.
		/// </summary>
		object FormatForPropertyGrid();
		IEnumerable<string> FormatForLog();
	}
}
