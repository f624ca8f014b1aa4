/*
 * Single-method contract that applies a log level, given as a string, through a plugin store.
 */
using log4net;
using log4net.Core;
using log4net.Repository;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.AgentSupport
{
    internal interface ILogHelper
    {
        void SetLogLevel(IPluginStore pluginStore, string logLevel);
    }
}
