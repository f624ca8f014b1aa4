/*
 * Lazily lists job engine plugin files. It looks in each directory beside the executing assembly's
 * folder for a JobEngine\plugins subfolder and yields every *.plugin file found there, logging
 * each folder and file.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.JobEngine.AgentSupport
{
	public class PluginLocator
	{
		private static readonly Log log = new Log();

		public IEnumerable<string> GetPlugins()
		{
			var jobEngineFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			var agentPluginsFolder = Path.Combine(jobEngineFolder, @"..");
			foreach (var pluginDirectory in Directory.GetDirectories(agentPluginsFolder))
			{
				var pluginsFolder = Path.Combine(pluginDirectory, @"JobEngine\plugins");
				if (Directory.Exists(pluginsFolder))
				{
					log.DebugFormat("Found possible JobEngine plugin folder in '{0}'", pluginsFolder);
					foreach (var pluginFile in Directory.GetFiles(pluginsFolder, "*.plugin"))
					{
						log.DebugFormat("Found JobEngine plugin in '{0}'", pluginFile);
						// Because this is yield return, the directories are scanned only while the
						// caller enumerates, and again on each new enumeration.
						yield return pluginFile;
					}
				}
			}
		}
	}
}
