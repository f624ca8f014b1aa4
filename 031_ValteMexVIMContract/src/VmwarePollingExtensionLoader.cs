/*
 * Loads the polling plug-ins once, when Instance is first read, and keeps them for the life of the
 * domain. GetPolledEntities and ExecutePollExtensions then call every plug-in in turn. A plug-in
 * that throws is logged and skipped so the others still run.
 */
using ValteMex.Logging;
using System;
using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    public sealed class VmwarePollingExtensionLoader
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Volatile so that the unlocked first check in Instance sees a fully constructed loader.
        /// </summary>
        private static volatile VmwarePollingExtensionLoader instance;
        private static object syncRoot = new Object();

        private Dictionary<string, IVimVmwarePollingExtension> extensionObjects;

        private VmwarePollingExtensionLoader()
        {
            // Loading runs inside Instance's lock, so other first callers wait until every plug-in
            // domain has been created.
            extensionObjects = PluginHelper.LoadPlugins<IVimVmwarePollingExtension>("*JobExtension.dll");

            log.InfoFormat("Found {0} VMware job extension plug-in(s):", extensionObjects.Count);
            foreach (var ext in extensionObjects)
            {
                log.InfoFormat("Module: {0} Type: {1}", ext.Key, ext.Value.ToString());
            }
        }

        public static VmwarePollingExtensionLoader Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // This second check inside the lock stops two racing callers from both
                        // constructing a loader.
                        if (instance == null)
                            instance = new VmwarePollingExtensionLoader();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Collect polled entities from extensions.
        /// </summary>
        public List<VMwareClassDescription> GetPolledEntities(VmwarePollingJobContext context)
        {
            // Descriptions are concatenated in the dictionary's enumeration order, and a failing
            // plug-in adds nothing.
            var entities = new List<VMwareClassDescription>();

            foreach (var extension in extensionObjects)
            {
                try
                {
                    entities.AddRange(extension.Value.GetAdditionalProperties(context));
                }
                catch (Exception exc)
                {
                    if (extension.Key != null)
                        log.Error(String.Format("Can't load additional properties from extension assembly ({0}).", extension.Key), exc);
                    else
                        log.Error("Can't load additional properties from extension assembly (extension.Key is null).", exc);
                }
            }

            return entities;
        }

        /// <summary>
        /// Execute Poll methods in all extensions.
        /// </summary>
        public List<VmwarePollingExtensionResult> ExecutePollExtensions(VmwarePollingJobContext context)
        {
            var result = new List<VmwarePollingExtensionResult>();

            foreach (var extension in extensionObjects)
            {
                // The match on module name is exact and case-sensitive. A null IgnoredModules
                // throws out of the whole method, because this check sits outside the try.
                if (context.IgnoredModules.Contains(extension.Value.ModuleName))
                {
                    log.DebugFormat("Skiping poll for extenstion {0} because module {1} is ignored.", extension.Key, extension.Value.ModuleName);
                    continue;
                }

                try
                {
                    var resultenstion = extension.Value.Poll(context);
                    // Holds one entry per plug-in that polled without error, so the list can be
                    // shorter than the plug-in count.
                    result.Add(resultenstion);
                }
                catch (Exception exc)
                {
                    if (extension.Key != null)
                        log.Error(String.Format("Can't execute Poll() method in extension assembly ({0}).", extension.Key), exc);
                    else
                        log.Error("Can't execute Poll() method in extension assembly (extension.Key is null).", exc);
                }
            }

            return result;
        }
    }
}
