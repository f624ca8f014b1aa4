using System;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// The job plug-ins installed for the engine, keyed by assembly name.
    /// </summary>
    public interface IPluginStore : IDisposable
    {
        event EventHandler ContentChanged;
        event EventHandler<PluginChangedEventArgs> PluginRemoved;

        PluginInfo FindPlugin(string name);

        bool Contains(string name);

        PluginInfo[] GetPlugins();
    }
}
