using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.VIM.Contract;

namespace SampleJobExtension
{
    /// <summary>
    /// A base for the module's result processors, as an extension may declare one; the loader passes over it.
    /// </summary>
    public abstract class SampleResultProcessorBase : VimVmwareResultProcessor
    {
    }

    /// <summary>
    /// Polls nothing but the name of the application domain it runs in, and keeps the results handed to it.
    /// </summary>
    public class SampleJobExtension : MarshalByRefObject, IVimVmwarePollingExtension, IVimVmwareResultProcessor
    {
        public static readonly List<string> Processed = new List<string>();

        public string ModuleName
        {
            get { return "SAMPLE"; }
        }

        public IEnumerable<string> SupportedModules
        {
            get { return new string[0]; }
        }

        public VmwarePollingExtensionResult Poll(VmwarePollingJobContext context)
        {
            return new VmwarePollingExtensionResult
            {
                ModuleName = ModuleName,
                Result = Encoding.UTF8.GetBytes(AppDomain.CurrentDomain.FriendlyName + "|" + context.NodeID)
            };
        }

        public List<VMwareClassDescription> GetAdditionalProperties(VmwarePollingJobContext context)
        {
            return new List<VMwareClassDescription> { new VMwareClassDescription("HostSystem", new[] { "summary.hardware.uuid" }, new string[0]) };
        }

        public void ProcessPollingResult(VmwareJobResultContext vimJobResultContext, VmwarePollingExtensionResult result)
        {
            Processed.Add(Encoding.UTF8.GetString(result.Result));
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
