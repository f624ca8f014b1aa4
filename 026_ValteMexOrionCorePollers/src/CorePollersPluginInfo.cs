/*
 * Supplies a fixed plugin name through the PluginName override of PollersPluginInfo.
 */
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers
{
	public class CorePollersPluginInfo : PollersPluginInfo
	{
		public override string PluginName
		{
			get { return "ValteMex.Orion.Core.Pollers"; }
		}
	}
}
