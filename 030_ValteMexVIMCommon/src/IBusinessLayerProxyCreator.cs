/*
 * Creates business-layer clients of type TBusinessLayer. The Create overloads add, one at a time,
 * an exception handler, a binding configuration, an engine id and a fallbackToAny flag. The
 * CreatePrimary variants take no engine id. DefaultBindingName and TcpChannelUrl expose a default
 * binding name and a TCP channel URL. Because TBusinessLayer is declared out, a creator of a
 * derived layer can stand where a creator of its base type is expected.
 */
using System.ServiceModel.Configuration;
using ValteMex.Orion.Core.Common;

namespace ValteMex.VIM.Common
{
    public interface IBusinessLayerProxyCreator<out TBusinessLayer> where TBusinessLayer : IBusinessLayer
    {
        string DefaultBindingName { get; }
        string TcpChannelUrl { get; }
        TBusinessLayer Create();
        TBusinessLayer Create(HandleBusinessLayerException exceptionHandler);
        TBusinessLayer Create(HandleBusinessLayerException exceptionHandler,
            IBindingConfigurationElement bindingConfiguration);
        TBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId);

        TBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId, bool fallbackToAny,
            IBindingConfigurationElement bindingConfiguration = null);

        TBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler);

        TBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler,
            IBindingConfigurationElement bindingConfiguration);
    }
}
