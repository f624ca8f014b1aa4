using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers
{
    /// <summary>
    /// Information about VIM poller provider.
    /// </summary>
    public class VIMPollersPluginInfo : PollersPluginInfo
    {
        /// <summary>
        /// Fixed name this plugin reports to the poller framework.
        /// </summary>
        public override string PluginName { get { return "ValteMex.VIM.Pollers"; } }
    }
}
