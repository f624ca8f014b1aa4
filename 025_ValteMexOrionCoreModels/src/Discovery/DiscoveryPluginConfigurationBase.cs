/*
 * Empty abstract serializable base for per-plugin discovery configuration objects.
 */
using System;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    public abstract class DiscoveryPluginConfigurationBase
    {
        protected DiscoveryPluginConfigurationBase()
        {
        }
    }
}
