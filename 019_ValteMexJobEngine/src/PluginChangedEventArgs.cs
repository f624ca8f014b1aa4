/*
 * Carries the plugin info of a changed plugin to event handlers. Only the constructor sets the
 * value; nothing outside the class can change it.
 */
using System;

namespace ValteMex.JobEngine
{
    public class PluginChangedEventArgs : EventArgs
    {
        #region Constructors

        public PluginChangedEventArgs(PluginInfo pluginInfo)
        {
            PluginInfo = pluginInfo;
        }

        #endregion

        #region Properties

        public PluginInfo PluginInfo { get; private set; }

        #endregion
    }
}
