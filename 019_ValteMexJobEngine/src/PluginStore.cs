/*
 * Keeps an in-memory map of plug-in manifests, keyed by assembly name, in step with a manifest
 * folder. Refresh reads every manifest, either from the folder or from a custom locator, and
 * builds a fresh map. It swaps that map in under thisLock and then raises PluginRemoved for
 * dropped entries. A FileSystemWatcher restarts a one-shot timer, so a burst of file events leads
 * to one refresh followed by ContentChanged. Lookups read the current map under the same lock.
 */
using System.IO;
using System;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
	public class PluginStore : IPluginStore, IDisposable
	{
		#region Events

		public event EventHandler ContentChanged;
		public event EventHandler<PluginChangedEventArgs> PluginRemoved;

		#endregion

		#region Ctors

		public PluginStore(string manifestRootPath)
		{
			using (log.Block())
			{
				if (manifestRootPath == null)
				{
					throw new ArgumentNullException("manifestRootPath");
				}

				this.manifestRootPath = manifestRootPath;

				// The first load runs before the watcher is set up. If the folder is missing,
				// Refresh logs a warning and the store stays empty.
				Refresh();

				// The watcher and the timer are created only for an existing folder, so a missing
				// folder gets no automatic refresh later.
				if (Directory.Exists(manifestRootPath))
				{
					fileSystemWatcher.Path = manifestRootPath;
					fileSystemWatcher.Filter = "*.plugin";
					fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
					fileSystemWatcher.Created += OnFileChanged;
					fileSystemWatcher.Deleted += OnFileChanged;
					fileSystemWatcher.Changed += OnFileChanged;
					fileSystemWatcher.EnableRaisingEvents = true;

					// Infinite due time and period create the timer disabled. Only OnFileChanged
					// arms it.
					timer = new System.Threading.Timer(OnRepositoryChanged, null
						, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// The store of the service's extensions.
		/// </summary>
		public PluginStore(IJobEngineEnvironment environment)
			: this(environment.ExtensionsDirectory)
		{
		}

		#endregion

		/// <summary>
		/// Reads the manifests that the locator names instead of those in the manifest folder.
		/// </summary>
		public void SetCustomPluginLocator(Func<IEnumerable<string>> pluginLocator)
		{
			if (pluginLocator == null)
			{
				throw new ArgumentNullException("pluginLocator");
			}

			// Once a locator is set, later refreshes use it instead of the folder listing,
			// including those started by the watcher.
			this.pluginLocator = pluginLocator;
			Refresh();
		}

		#region IPluginStore implementation

		/// <summary>
		/// An unknown name throws ArgumentException rather than returning null. Call Contains first
		/// to test for a name.
		/// </summary>
		public PluginInfo FindPlugin(string name)
		{
			using (log.Block())
			{
				if (name == null)
				{
					throw new ArgumentNullException("name");
				}

				lock (thisLock)
				{
					if (!this.plugins.ContainsKey(name))
					{
						throw new ArgumentException(String.Format("plug-in {0} not found", name));
					}

					return this.plugins[name];
				}
			}
		}

		public bool Contains(string name)
		{
			using (log.Block())
			{
				if (name == null)
				{
					throw new ArgumentNullException("name");
				}

				lock (thisLock)
				{
					return this.plugins.ContainsKey(name);
				}
			}
		}

		/// <summary>
		/// Returns a copy of the values, so a caller can enumerate it while Refresh replaces the
		/// map.
		/// </summary>
		public PluginInfo[] GetPlugins()
		{
			using (log.Block())
			{
				lock (thisLock)
				{
					var result = new PluginInfo[this.plugins.Count];
					this.plugins.Values.CopyTo(result, 0);
					return result;
				}
			}
		}

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			using (log.Block())
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		~PluginStore()
		{
			Dispose(false);
		}

		/// <summary>
		/// Called from the finalizer (disposing false), this only sets the flag. The watcher and
		/// timer are released only through Dispose().
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (fileSystemWatcher != null)
					{
						fileSystemWatcher.Dispose();
						fileSystemWatcher = null;
					}
					if (timer != null)
					{
						timer.Dispose();
						timer = null;
					}
				}
				disposed = true;
			}
		}

		#endregion

		#region Private Helpers

		/// <summary>
		/// The new map is built outside the lock, so readers keep seeing the old map until the
		/// swap.
		/// </summary>
		private void Refresh()
		{
			using (log.Block())
			{
				if (log.IsInfoEnabled)
				{
					log.InfoFormat("Refreshing using {0} as plug-ins manifest container", manifestRootPath);
				}

				try
				{
					var localPlugins = new Dictionary<string, PluginInfo>();
					// With no locator, only files matching *.plugin at the top level of the folder
					// are read.
					string[] files = pluginLocator != null
						? pluginLocator().ToArray()
						: Directory.GetFiles(manifestRootPath, "*.plugin");
					foreach (string file in files)
					{
						PluginInfo pluginInfo = ProcessFile(file);

						if (pluginInfo != null)
						{
							// Assembly names must be unique across manifests. A duplicate is
							// logged and skipped, and the manifest read first is kept.
							if (localPlugins.ContainsKey(pluginInfo.AssemblyName))
							{
								log.WarnFormat("Duplicate plug-in assembly {0} in manifest {1}", pluginInfo.AssemblyName, file);
							}
							else
							{
								localPlugins.Add(pluginInfo.AssemblyName, pluginInfo);
							}
						}
					}

					List<PluginInfo> removed;

					lock (thisLock)
					{
						// An old entry counts as removed when its PluginInfo is not among the new
						// values under default equality. The events are raised after the lock is
						// released.
						removed =
							plugins
								.Where(n => !localPlugins.ContainsValue(n.Value))
								.Select(n => n.Value)
								.ToList();

						plugins = localPlugins;
					}

					removed.ForEach(n => OnPluginRemoved(n));
				}
				catch (DirectoryNotFoundException e)
				{
					log.Warn("The plug-ins manifest folder does not exit", e);
				}
			}
		}

		/// <summary>
		/// Returns null for any manifest that cannot be opened or parsed, so one bad file only
		/// drops itself from the refresh.
		/// </summary>
		private PluginInfo ProcessFile(string file)
		{
			using (log.Block())
			{
				if (log.IsInfoEnabled)
				{
					log.InfoFormat("Processing plug-in file \"{0}\"", file);
				}

				try
				{
					using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						try
						{
							var result = PluginInfo.FromXml(stream);
							if (log.IsDebugEnabled)
							{
								log.DebugFormat("Plugin \"{0}\" loaded", result.AssemblyName);
							}
							return result;
						}
						catch (System.Xml.XmlException e)
						{
							// After an XML error, control leaves the using block and reaches the
							// null return.
							log.Warn(String.Format("Error processing plug-in manifest {0}", file), e);
						}
					}
				}
				catch (Exception e)
				{
					log.Warn(String.Format("Error opening plug-in manifest file {0}", file), e);
				}

				return null;
			}
		}

		private void OnFileChanged(object sender, FileSystemEventArgs e)
		{
			using (log.Block())
			{
				// Each event pushes the single 500 ms firing further out. For example, edits at 0,
				// 200 and 400 ms give one refresh at about 900 ms.
				timer.Change(500, System.Threading.Timeout.Infinite);
			}
		}

		/// <summary>
		/// This runs on a timer thread. ContentChanged is raised after every refresh, even when
		/// nothing changed.
		/// </summary>
		private void OnRepositoryChanged(object state)
		{
			using (log.Block())
			{
				Refresh();

				if (ContentChanged != null)
				{
					ContentChanged(this, EventArgs.Empty);
				}
			}
		}

		private void OnPluginRemoved(PluginInfo pluginInfo)
		{
			if (PluginRemoved != null)
			{
				PluginRemoved(this, new PluginChangedEventArgs(pluginInfo));
			}
		}

		#endregion

		#region Fields

		private static readonly Log log = new Log();

		private FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
		private System.Threading.Timer timer;
		private object thisLock = new object();
		/// <summary>
		/// Keyed by AssemblyName. Refresh replaces the map as a whole and does not change it in
		/// place.
		/// </summary>
		private Dictionary<string, PluginInfo> plugins = new Dictionary<string, PluginInfo>();
		private string manifestRootPath;
		private Func<IEnumerable<string>> pluginLocator;
		private bool disposed = false;

		#endregion
	}
}
