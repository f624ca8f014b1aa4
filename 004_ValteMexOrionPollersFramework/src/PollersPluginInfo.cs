/*
 * Abstract base that only requires a plugin name from derived classes.
 */
namespace ValteMex.Orion.Pollers.Framework
{
	public abstract class PollersPluginInfo
	{
		public abstract string PluginName { get; }
	}
}
