/*
 * Empty abstract base class for every plugin's discovery job description.
 */
using System;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    public abstract class DiscoveryPluginJobDescriptionBase
    {
        protected DiscoveryPluginJobDescriptionBase()
        {
        }
    }
}
