/*
 * Event arguments holding a single plug-in name, fixed at construction and exposed read-only.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    class PluginFolderChangedEventArgs : EventArgs
    {
        private string pluginName;

        public PluginFolderChangedEventArgs(string pluginName)
        {
            this.pluginName = pluginName;
        }

        public string PluginName { get { return pluginName; } }
    }
}
