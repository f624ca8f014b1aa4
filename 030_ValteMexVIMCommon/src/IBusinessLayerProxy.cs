/*
 * Holds the connection details for one business-layer client: host, port, binding configuration
 * and the TBusinessLayer instance, plus a read-only FallbackToAny flag.
 */
using System.ServiceModel.Configuration;

namespace ValteMex.VIM.Common
{
    public interface IBusinessLayerProxy<TBusinessLayer> where TBusinessLayer : IBusinessLayer
    {
        string Host { get; set; }
        string Port { get; set; }
        TBusinessLayer BusinessLayer { get; set; }
        IBindingConfigurationElement BindingConfiguration { get; set; }
        bool FallbackToAny { get; }
    }
}
