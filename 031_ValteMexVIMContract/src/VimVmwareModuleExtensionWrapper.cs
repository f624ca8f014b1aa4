/*
 * Gives callers one local object for a plug-in instance created in another domain. It implements
 * both the polling and the result-processing interfaces so the loader can store it as either. Each
 * call is forwarded only when the wrapped object implements the matching interface; otherwise the
 * call returns an empty result or does nothing.
 */
using System.Collections.Generic;
using System.Runtime.Remoting;
using ValteMex.VIM.Contract;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// VimVmwareModuleExtensionWrapper wraps IVimVmwareModuleExtension.
    /// </summary>
    public class VimVmwareModuleExtensionWrapper : IVimVmwareModuleExtension, IVimVmwarePollingExtension, IVimVmwareResultProcessor
    {
        private readonly IVimVmwareModuleExtension _extensionProxy;

        public VimVmwareModuleExtensionWrapper(IVimVmwareModuleExtension extensionProxy)
        {
            _extensionProxy = extensionProxy;
        }

        public string ModuleName
        {
            get { return _extensionProxy.ModuleName; }
        }

        public System.Collections.Generic.IEnumerable<string> SupportedModules
        {
            get
            {
                try
                {
                    // A RemotingException from the plug-in is swallowed and treated as no
                    // supported modules.
                    return _extensionProxy.SupportedModules;
                }
                catch (RemotingException)
                {
                    // eat legacy exceptions
                }

                return new string[] { };
            }
        }

        public void ProcessPollingResult(VmwareJobResultContext vimJobResultContext, VmwarePollingExtensionResult result)
        {
            // Result processing is silently skipped for plug-ins that do not process results.
            if (_extensionProxy is IVimVmwareResultProcessor)
            {
                ((IVimVmwareResultProcessor)_extensionProxy).ProcessPollingResult(vimJobResultContext, result);
            }
        }

        public List<VMwareClassDescription> GetAdditionalProperties(VmwarePollingJobContext context)
        {
            if (_extensionProxy is IVimVmwarePollingExtension)
            {
                return ((IVimVmwarePollingExtension)_extensionProxy).GetAdditionalProperties(context);
            }
            // Non-polling plug-ins contribute no entities.
            return new List<VMwareClassDescription>();
        }

        public VmwarePollingExtensionResult Poll(VmwarePollingJobContext context)
        {
            if (_extensionProxy is IVimVmwarePollingExtension)
            {
                return ((IVimVmwarePollingExtension)_extensionProxy).Poll(context);
            }
            // A non-polling plug-in yields a result with ModuleName and Result left null.
            return new VmwarePollingExtensionResult();
        }
    }
}
