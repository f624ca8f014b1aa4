using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.VIM.Common;
using ValteMex.Orion.Core.Common;

namespace ValteMex.VIM.Contract
{
    /// <exclude />
    /// <summary>
    /// This loader loads IVimVmwareResultProcessor plugins and provides method how to distribute polling results to plugins.
    /// </summary>
    public class VmwareResultProcessorLoader : IVmwareResultProcessorLoader
    {
        /// <summary>
        /// Static logger shared by every loader instance, including any instance assigned through
        /// the internal setter.
        /// </summary>
        private static readonly Log log = new Log();
        /// <summary>
        /// Volatile so the unlocked null check in Instance never sees a reference to a half-built
        /// loader.
        /// </summary>
        private static volatile IVmwareResultProcessorLoader instance;
        private static object syncRoot = new Object();

        /// <summary>
        /// Dictionary of extension objects with module name key and IVimVmwareResultProcessor as value.
        /// </summary>
        private Dictionary<string, IVimVmwareResultProcessor> extensionObjects;

        /// <summary>
        /// Private contstuctor.
        /// </summary>
        private VmwareResultProcessorLoader()
        {
            // Plugins are loaded once, in the constructor, from assemblies matching
            // "*JobExtension.dll"; plugins added later are not picked up until a new loader is
            // created.
            extensionObjects = PluginHelper.LoadPlugins<IVimVmwareResultProcessor>("*JobExtension.dll");

            log.InfoFormat("Found {0} VMware job extension plug-in(s):", extensionObjects.Count);
            foreach (KeyValuePair<string, IVimVmwareResultProcessor> kvp in extensionObjects)
            {
                log.InfoFormat("Module: {0} Type: {1}", kvp.Key, kvp.Value.ToString());
            }
        }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static IVmwareResultProcessorLoader Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each building a
                // loader.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new VmwareResultProcessorLoader();
                    }
                }

                return instance;
            }
            // Internal setter lets code in this assembly or its friends replace the singleton, for
            // example with a test double; assigning null makes the next read build a fresh loader.
            internal set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Distributes polling results list to the loaded plugins according to the module name key.
        /// </summary>
        /// <param name="vimJobResultContext">Result context</param>
        /// <param name="results">List of plugin results.</param>
        public void DistributePollingResults(VmwareJobResultContext vimJobResultContext, List<VmwarePollingExtensionResult> results)
        {
            //For every loaded module we call its own ProcessPollingResult method, where each module processes its results
            var unlicensedModuleList = VimLicenseManager.GetUnlicensedModulesExtension();

            foreach (var extension in extensionObjects)
            {
                // Licence filtering applies only on the main poller; an additional poller
                // processes every extension whatever the licence list says.
                if (!RegistrySettings.IsAdditionalPoller() && unlicensedModuleList.Contains(extension.Value.ModuleName))
                {
                    log.DebugFormat("Skipping processing for extension {0} because module {1} is ignored.", extension.Key, extension.Value.ModuleName);
                    continue;
                }

                // Results are matched to the plugin's dictionary key, not to its ModuleName, and
                // only the first match is used, so a second result for the same module is ignored.
                var result = results.FirstOrDefault(r => r.ModuleName == extension.Key);

                if (result != null)
                {
                    // Each plugin is isolated: an exception is logged and the loop goes on, so one
                    // failing module cannot stop the others from getting their results.
                    try
                    {
                        extension.Value.ProcessPollingResult(vimJobResultContext, result);
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("Error when processing polling result for module '{0}'.", extension.Key), ex);
                    }
                }
                else
                {
                    // A missing result is only logged as a warning; the plugin's
                    // ProcessPollingResult is not called.
                    log.WarnFormat("Can't find result for '{0}' module", extension.Key);
                }
            }
        }
    }
}
