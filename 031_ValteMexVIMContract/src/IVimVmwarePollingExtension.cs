using System;
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Marshalled by value into plug-in domains, so every member must stay serializable.
    /// </summary>
    [Serializable]
    public class VmwarePollingJobContext
    {
        public VmwareServiceVersion ServiceVersion { get; set; }

        /// <summary>
        /// VMWare ApiVersion - for license management, performance counters
        /// </summary>
        public VmwareApiVersion ApiVersion { get; set; }

        /// <summary>
        /// SDK URI - informative for now.
        /// </summary>
        public string SdkUri { get; set; }

        /// <summary>
        /// Cookie for Web API login.
        /// </summary>
        public System.Net.CookieCollection LoginCookie { get; set; }

        /// <summary>
        /// Current InfrastructureType
        /// </summary>
        public InfrastructureType PollingInfrastructureType { get; set; }

        /// <summary>
        /// Dictionary key is table name, value is retrieved object.
        /// </summary>
        public Dictionary<string, List<ValteMex.VIM.Common.VMWareAPI.VMwareObject>> ClassObjects { get; set; }

        /// <summary>
        /// NodeId of a node being polled.
        /// </summary>
        public int NodeID { get; set; }

        /// <summary>
        /// List of module names that should be ignored
        /// </summary>
        public List<string> IgnoredModules { get; set; }


        /// <summary>
        /// Passed to extensions unchanged.
        /// </summary>
        public PollingTask PollingTask { get; set; }
    }

    public interface IVimVmwarePollingExtension : IVimVmwareModuleExtension
    {
        VmwarePollingExtensionResult Poll(VmwarePollingJobContext context);

        List<VMwareClassDescription> GetAdditionalProperties(VmwarePollingJobContext context);
    }

    /// <summary>
    /// A base class for polling plug-ins; instances live in their own domain and are called through
    /// remoting.
    /// </summary>
    public abstract class VimVmwarePollingExtension : MarshalByRefObject, IVimVmwarePollingExtension
    {
        public abstract string ModuleName { get; }


        public virtual IEnumerable<String> SupportedModules
        {
            get { return new String[] { }; }
        }

        /// <summary>
        /// Poll implementation
        /// </summary>
        public abstract VmwarePollingExtensionResult Poll(VmwarePollingJobContext context);


        /// <summary>
        /// Description of new entities to be polled
        /// </summary>
        public virtual Type[] GetPolledEntities()
        {
            return null;
        }

        public List<VMwareClassDescription> GetAdditionalProperties(VmwarePollingJobContext context)
        {
            var properties = new List<VMwareClassDescription>();

            var types = GetPolledEntities();
            if (types != null)
            {
                foreach (var type in types)
                    properties.Add(new VMwareClassDescription(type, context.ApiVersion));
            }

            return properties;
        }

        /// <summary>
        /// A null lease makes the remote object live until its domain unloads, so long-lived
        /// proxies don't expire between polls.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
