/*
 * Changes the log4net root level for the job engine and its plugins by editing their config files
 * on disk, then renames the running process's log file. SetLogLevel gathers candidate paths: three
 * engine config files beside the executing assembly, then one per plugin. It rewrites the root
 * level attribute in each file that exists and has one. Finally it schedules a delayed switch of
 * the first file appender to an agent-suffixed file name.
 */
using System;
using System.Xml;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;
using ValteMex.Logging;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;

namespace ValteMex.JobEngine.AgentSupport
{
    class LogHelper : ILogHelper
    {
        private static readonly Log log = new Log();

        internal const string JEServiceConfigFile = @"SWJobEngineSvc2.exe.config";
        internal const string JEWorkerConfigFile = @"SWJobEngineWorker2.exe.config";
        internal const string JEWorker64ConfigFile = @"SWJobEngineWorker2x64.exe.config";

        /// <summary>
        /// Only the root logger's level is changed; levels set on individual loggers in the same
        /// files are left as they are.
        /// </summary>
        private const string ConfigLevelXPath = @"/configuration/log4net/root/level";
        private const string AgentLogSuffix = "_agent";

        /// <summary>
        /// The internal overload repeats the level check because it can also be called directly
        /// with an explicit list of paths.
        /// </summary>
        public void SetLogLevel(IPluginStore pluginStore, string logLevel)
        {
            if (pluginStore == null)
                throw new ArgumentNullException(nameof(pluginStore));
            if (string.IsNullOrEmpty(logLevel))
                throw new ArgumentException("Log level can't be null or empty", nameof(logLevel));

            SetLogLevel(logLevel, GetConfigFilesPaths(pluginStore));
        }

        internal void SetLogLevel(string logLevel, IEnumerable<string> configFilePaths)
        {
            if (string.IsNullOrEmpty(logLevel))
                throw new ArgumentException("Log level can't be null or empty", nameof(logLevel));
            if (configFilePaths == null)
                throw new ArgumentNullException(nameof(configFilePaths));

            // Each file is handled on its own: missing files, files without the level element and
            // files that fail to load or save are logged and skipped, so one bad file does not
            // stop the rest.
            foreach (var configFilePath in configFilePaths)
            {
                if (!File.Exists(Environment.ExpandEnvironmentVariables(configFilePath)))
                {
                    log.InfoFormat("Assumed log config file at '{0}' does not exist. Skipping.", configFilePath);
                    continue;
                }

                try
                {
                    log.DebugFormat("Loading log config file '{0}'", configFilePath);
                    var xmlDoc = new XmlDocument();
                    // Environment variables in the path are expanded for loading and saving, as
                    // for the File.Exists check above.
                    xmlDoc.Load(Environment.ExpandEnvironmentVariables(configFilePath));
                    var levelElement = (XmlElement)xmlDoc.SelectSingleNode(ConfigLevelXPath);
                    if (levelElement is null)
                    {
                        // This seems not to be a log config file, no element was found
                        log.InfoFormat("Log level element at '{0}' was not found in config file '{1}'. It's probably not config file for logging.", ConfigLevelXPath, configFilePath);
                        continue;
                    }

                    // The level string is written as given into the value attribute, and the whole
                    // document is saved back to the same expanded path.
                    levelElement.SetAttribute("value", logLevel);
                    xmlDoc.Save(Environment.ExpandEnvironmentVariables(configFilePath));
                    log.InfoFormat("Log level in file '{0}' was successfuly set to {1}", configFilePath, logLevel);
                }
                catch (Exception ex)
                {
                    log.WarnFormat("Error updating config file '{0}' with new log level '{1}'. {2}", configFilePath, logLevel, ex);
                }
            }

            // Queued on a pool thread with a three-second sleep, so SetLogLevel returns at once
            // and the appender rename happens later; it is queued even when no file was changed.
            ThreadPool.QueueUserWorkItem(x =>
            {
                Thread.Sleep(3000);
                ChangeLogFileLocationForAgent();
            });
        }

        /// <summary>
        /// As an iterator, this calls GetPlugins only when enumeration gets past the three engine
        /// files, inside the loop of SetLogLevel.
        /// </summary>
        internal IEnumerable<string> GetConfigFilesPaths(IPluginStore pluginStore)
        {
            var jePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            yield return Path.Combine(jePath, JEServiceConfigFile);
            yield return Path.Combine(jePath, JEWorkerConfigFile);
            yield return Path.Combine(jePath, JEWorker64ConfigFile);

            var plugins = pluginStore.GetPlugins();
            // Each plugin adds RootPath combined with AssemblyName plus ".dll.config", e.g. root
            // C:\P and assembly Foo give C:\P\Foo.dll.config.
            foreach (PluginInfo p in plugins)
                yield return Path.Combine(p.RootPath, p.AssemblyName) + ".dll.config";
        }

        public static void ChangeLogFileLocationForAgent()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();

            foreach (var appender in hierarchy.Root.Appenders)
                if (appender is FileAppender fileAppender)
                {
                    // The suffix goes before the extension in the same folder, e.g.
                    // C:\Logs\engine.log becomes C:\Logs\engine_agent.log; ActivateOptions then
                    // reopens the appender on the new file.
                    fileAppender.File = Path.GetDirectoryName(fileAppender.File) +
                                        Path.DirectorySeparatorChar +
                                        Path.GetFileNameWithoutExtension(fileAppender.File) +
                                        AgentLogSuffix +
                                        Path.GetExtension(fileAppender.File);
                    fileAppender.ActivateOptions();
                    // Only the first file appender on the root logger is renamed; any others keep
                    // their files.
                    break;
                }
        }
    }
}
