/*
 * Abstract base for factories that produce IVirtualizationBusinessLayer instances. It fixes a
 * default binding name and a net.tcp address template, and leaves every Create and CreatePrimary
 * overload to subclasses.
 */
using System.ServiceModel.Configuration;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;

namespace ValteMex.VIM.Common
{
    internal abstract class VirtualizationBusinessLayerProxyBaseCreator : IBusinessLayerProxyCreator<IVirtualizationBusinessLayer>
    {
        public string DefaultBindingName
        {
            get { return "VIM.NetTcpBinding.ToVirtualizationBusinessLayer"; }
        }

        public string TcpChannelUrl
        {
            get { return "net.tcp://{0}:{1}/orion/vim/businesslayer"; }
        }

        public abstract IVirtualizationBusinessLayer Create();

        public abstract IVirtualizationBusinessLayer Create(HandleBusinessLayerException exceptionHandler);

        public abstract IVirtualizationBusinessLayer Create(HandleBusinessLayerException exceptionHandler,
            IBindingConfigurationElement bindingConfiguration);

        public abstract IVirtualizationBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId);

        /// <summary>
        /// The widest Create overload. bindingConfiguration defaults to null, so callers may leave
        /// it out.
        /// </summary>
        public abstract IVirtualizationBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId,
            bool fallbackToAny, IBindingConfigurationElement bindingConfiguration = null);

        public abstract IVirtualizationBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler);

        public abstract IVirtualizationBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration);
    }
}
