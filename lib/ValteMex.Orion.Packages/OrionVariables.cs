using System.Collections.Generic;
using System.Configuration;
using System.IO;
using ValteMex.Logging;

namespace ValteMex.Orion.Packages
{
    /// <summary>
    /// The variables of an installation: its folders and settings, and the packaging system's own
    /// files, which lie in the Packages folder of the install folder.
    /// </summary>
    public static class OrionVariables
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// The dictionary uses the default case-sensitive comparer, so ${name} references and
        /// appSettings keys must match the constants' case. Values are stored as passed.
        /// </summary>
        public static IDictionary<string, string> CreateOrionVariables(string installDirectory, string webRootDirectory,
            string webCompiledRootDirectory, string collectorInstallDirectory, string collectorPluginsDirectory,
            string informationServiceInstallDirectory, string informationServicePluginsDirectory,
            string informationServiceV2InstallDirectory, string informationServiceV2SchemasDirectory,
            string informationServiceV3InstallDirectory, string informationServiceV3PluginsDirectory,
            string informationServiceV3OrionInstallDirectory, string informationServiceV3SchemasDirectory,
            string jobEngineInstallDirectory, string jobEnginePluginsDirectory,
            string jobEngineV2InstallDirectory, string jobEngineV2PluginsDirectory,
            string pseudoLocalizationEnabled, string cortexInstallDirectory)
        {
            // All internal packaging files lie under <install>\Packages. For example, C:\Orion
            // gives C:\Orion\Packages\Roots and C:\Orion\Packages\CurrentState.xml. A null
            // installDirectory makes Path.Combine throw.
            string packages = Path.Combine(installDirectory, "Packages");
            // The collection initializer calls Add, so two constants with the same text would
            // throw ArgumentException here.
            return new Dictionary<string, string>
            {
                { KnownOrionVariables.Path.Orion.InstallDirectory, installDirectory },
                { KnownOrionVariables.Path.Orion.Web.RootDirectory, webRootDirectory },
                { KnownOrionVariables.Path.Orion.Web.CompiledRootDirectory, webCompiledRootDirectory },
                { KnownOrionVariables.Path.Collector.InstallDirectory, collectorInstallDirectory },
                { KnownOrionVariables.Path.Collector.PluginsDirectory, collectorPluginsDirectory },
                { KnownOrionVariables.Path.InformationService.InstallDirectory, informationServiceInstallDirectory },
                { KnownOrionVariables.Path.InformationService.PluginsDirectory, informationServicePluginsDirectory },
                { KnownOrionVariables.Path.InformationServiceV2.InstallDirectory, informationServiceV2InstallDirectory },
                { KnownOrionVariables.Path.InformationServiceV2.SchemasDirectory, informationServiceV2SchemasDirectory },
                { KnownOrionVariables.Path.InformationServiceV3.InstallDirectory, informationServiceV3InstallDirectory },
                { KnownOrionVariables.Path.InformationServiceV3.PluginsDirectory, informationServiceV3PluginsDirectory },
                { KnownOrionVariables.Path.InformationServiceV3.OrionInstallDirectory, informationServiceV3OrionInstallDirectory },
                { KnownOrionVariables.Path.InformationServiceV3.SchemasDirectory, informationServiceV3SchemasDirectory },
                { KnownOrionVariables.Path.JobEngine.InstallDirectory, jobEngineInstallDirectory },
                { KnownOrionVariables.Path.JobEngine.PluginsDirectory, jobEnginePluginsDirectory },
                { KnownOrionVariables.Path.JobEngineV2.InstallDirectory, jobEngineV2InstallDirectory },
                { KnownOrionVariables.Path.JobEngineV2.PluginsDirectory, jobEngineV2PluginsDirectory },
                { KnownOrionVariables.PseudoLocalizationEnabled, pseudoLocalizationEnabled },
                { KnownOrionVariables.Path.Cortex.InstallDirectory, cortexInstallDirectory },
                { InternalOrionVariables.Path.PackagesRoots, Path.Combine(packages, "Roots") },
                { InternalOrionVariables.Path.PackagesRepository, Path.Combine(packages, "Repository") },
                { InternalOrionVariables.Path.CurrentStateFile, Path.Combine(packages, "CurrentState.xml") },
                { InternalOrionVariables.Path.DatabasePreparedTasksPath, Path.Combine(packages, "DatabasePreparedTasks.xml") },
                { InternalOrionVariables.Path.DatabaseCommittedTasksPath, Path.Combine(packages, "DatabaseCommittedTasks.xml") },
                { InternalOrionVariables.Path.MenuItemsPreparedTasksPath, Path.Combine(packages, "MenuItemsPreparedTasks.xml") },
                { InternalOrionVariables.Path.WebsitePreparedTasksPath, Path.Combine(packages, "WebsitePreparedTasks.xml") },
                { InternalOrionVariables.Path.WebsiteCommittedTasksPath, Path.Combine(packages, "WebsiteCommittedTasks.xml") }
            };
        }

        /// <summary>
        /// An appSettings entry of the program's configuration file whose key names a variable
        /// replaces the variable's value.
        /// </summary>
        public static void MergeVariablesFromAppConfig(IDictionary<string, string> variables)
        {
            // Only keys already in the dictionary are taken; the file cannot add new variables.
            // Values are replaced in place, so only package files loaded after this call see them.
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                if (variables.ContainsKey(key))
                {
                    // The value is written to the log as it is, so any setting that matches a
                    // variable name ends up in the log.
                    log.InfoFormat("Variable '{0}' set to '{1}' by the configuration file.", key, ConfigurationManager.AppSettings[key]);
                    variables[key] = ConfigurationManager.AppSettings[key];
                }
            }
        }
    }
}
