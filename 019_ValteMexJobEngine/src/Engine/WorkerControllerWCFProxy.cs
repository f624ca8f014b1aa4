/*
 * Launches a separate worker process, either a native worker executable or a configured custom
 * executable from the plugins folder, and waits until the worker signals readiness through a named
 * event keyed by this proxy's Guid. It then opens a WCF channel to the worker, over a named pipe
 * for native workers or HTTPS on localhost for custom ones. The constructor runs
 * LaunchWorkerProcess and then Connect, and tears everything down through Terminate if either
 * throws. The remote controller is reached only through SyncWorkerController, which requires the
 * Connected state; Connect, Abort and that property share thisLock. AddWorker and RemoveWorker
 * count hosted workers, and when the count reaches zero the controller is stopped, or the process
 * killed if stopping fails.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.IO;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.WorkerProcess;
using ValteMex.Logging;


namespace ValteMex.JobEngine.Engine
{
	[CLSCompliant(false)]
	class WorkerControllerWCFProxy : IWorkerControllerProxy
	{
		static WorkerControllerWCFProxy()
		{
			// True unless the DisableKillProcessWithChildren app setting is present and not
			// "false" (case-insensitive); a missing setting counts as "false", so whole process
			// trees are killed by default.
			killProcessWithChildren = string.Equals(ConfigurationManager.AppSettings["DisableKillProcessWithChildren"] ?? "false", "false", StringComparison.OrdinalIgnoreCase);
			// Runs once per AppDomain because it is in a static constructor, and it applies to
			// every HttpWebRequest in the domain, not only to this proxy's channels.
			System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) =>
			{
				//valid certificates pass; otherwise only local worker endpoints are accepted
				if (errors == SslPolicyErrors.None) return true;
				// When the certificate has errors, a sender that is not an HttpWebRequest is
				// rejected, as is a request to a non-loopback host.
				var request = sender as System.Net.HttpWebRequest;
				return request != null && request.RequestUri != null && request.RequestUri.IsLoopback;
			};
		}

		#region Static members

		private static readonly Log log = new Log();
		private static readonly bool killProcessWithChildren;

        #endregion

		private ChannelFactory<IWorkerControllerService> channelFactory;
		private IWorkerControllerService workerController;
		private readonly object thisLock = new object();
		private bool disposed = false;
		/// <summary>
		/// Names the readiness event and the pipe or HTTPS endpoint path, and is passed to the
		/// worker on its command line, so both sides derive the same names from it.
		/// </summary>
		private Guid id = Guid.NewGuid();
		private Process process;
		/// <summary>
		/// Connect is the only path from Closed to Connected; Abort and a failed Connect return to
		/// Closed, and SyncWorkerController throws unless Connected.
		/// </summary>
		private enum ProxyState { Connected, Closed };
		private ProxyState state = ProxyState.Closed;
		private readonly ServiceOperationMode operationMode;
		private readonly string workerProcessLabel;
		private readonly Lazy<string> pluginDirectory = new Lazy<string>(() =>
		{
			// Find plugin directory relative to the executing assembly
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string binDir = Path.GetDirectoryName(executingAssembly.CodeBase.Replace("file:///", "").Replace("/", "\\"));
			return Path.Combine(binDir ?? string.Empty, @"plugins\");
		});

		public event EventHandler WorkerControllerTerminated;

		/// <summary>
		/// The worker must be running and signalled before Connect, because the channel targets the
		/// endpoint the worker opens. On any failure, Terminate kills the process and raises
		/// WorkerControllerTerminated before the exception propagates.
		/// </summary>
		public WorkerControllerWCFProxy(WorkerConfiguration workerConfiguration, ServiceOperationMode operationMode, string workerProcessLabel)
		{
			this.workerConfiguration = workerConfiguration;
			this.operationMode = operationMode;
			this.workerProcessLabel = workerProcessLabel;

			try
			{
				LaunchWorkerProcess();
				Connect();
			}
			catch
			{
				Terminate();
				throw;
			}
		}
        
        /// <summary>
        /// Listen port for a custom worker or 0
        /// for natively supported workers.
        /// </summary>
        public ushort Port
        {
            get;
            private set;
        }

        public Guid ControllerId
        {
            get { return id; }
        }

        public int ProcessId
        {
            get;
            private set;
        }

		/// <summary>
		/// Does nothing unless Closed, so a repeated call while connected is a no-op. On failure it
		/// closes whatever channel and factory were created, leaves the state Closed, logs a
		/// warning and rethrows.
		/// </summary>
		public void Connect()
		{
			lock (thisLock)
			{
				if (state != ProxyState.Closed) return;

				log.Debug("Connecting");
				bool success = false;
				try
				{
					channelFactory = CreateControllerServiceChannelFactory();
					workerController = channelFactory.CreateChannel();
					((ICommunicationObject)workerController).Open();

					state = ProxyState.Connected;
					success = true;
					return;
				}
				catch
				{
					try
					{
						if (workerController != null)
						{
							WCFChannelFactory<IWorkerControllerService>.SafeCloseProxy(workerController);
							workerController = null;
						}

						if (channelFactory != null)
						{
							channelFactory.Abort();
							channelFactory = null;
						}
					}
					finally
					{
						state = ProxyState.Closed;
					}

					throw;
				}
				finally
				{
					if (!success)
						log.WarnFormat("An error occured when connecting to the communication channel.");
				}
			}

		}

		/// <summary>
		/// Acts only when Connected and leaves the worker process running. The state becomes Closed
		/// in the finally block even if closing throws, so a later Connect can rebuild the channel.
		/// </summary>
		public void Abort()
		{
			lock (thisLock)
			{
				if (state != ProxyState.Connected) return;

				log.Debug("Aborting");
				bool success = false;
				try
				{
					if (workerController != null)
					{
						WCFChannelFactory<IWorkerControllerService>.SafeCloseProxy(workerController);
						workerController = null;
					}

					if (channelFactory != null)
					{
						channelFactory.Abort();
						channelFactory = null;
					}
					success = true;
				}
				finally
				{
					state = ProxyState.Closed;
					if (!success)
						log.Warn("An error occured while aborting the communication channel.");
				}
			}
		}

		#region IWorkerControllerProxy Members

		/// <summary>
		/// Depth-first: children found by a WMI query on ParentProcessID are killed before their
		/// parent. Query or lookup failures are logged and the parent is still killed; an
		/// ArgumentException from Kill is only logged, while other exceptions from Kill reach the
		/// caller.
		/// </summary>
		private static void KillProcessAndChildren(Process parent)
		{
			try
			{
				var query = "Select * From Win32_Process Where ParentProcessID=" + parent.Id.ToString();
				using (var searcher = new ManagementObjectSearcher(query))
				using (var items = searcher.Get())
					foreach (ManagementObject item in items)
					{
						int childPid = Convert.ToInt32(item["ProcessID"]);
						using (var proc = Process.GetProcessById(childPid))
						{
							//workaround for locking proc.ParentProcessID: we rely on the fact, that after
							//a process dies of, the system will put another process with later StartTime
							//under the starting PID
							if (proc.StartTime <= parent.StartTime)
							{
								if (log.IsDebugEnabled)
									log.DebugFormat("Skipping killing child process {0} with PID{1}, because of invalid parent",
										proc.ProcessName, childPid);
								continue;
							}
							KillProcessAndChildren(proc);
						}
					}
			}
			catch (Exception ex)
			{
				log.WarnFormat("Failed to retrieve child processes for PID={0}, {1}", parent.Id, ex);
			}

			try
			{
				if (log.IsDebugEnabled)
					log.DebugFormat("Killing process {0} with PID{1}", parent.ProcessName, parent.Id);
				parent.Kill();
			}
			catch (ArgumentException) //seen with 32/64 bit conflicts, process already gone...
			{
				log.WarnFormat("Failed to kill {0}", parent.Id);
			}
		}

		/// <summary>
		/// Always ends with process null, disposed set and WorkerControllerTerminated raised,
		/// whatever fails on the way. Abort errors are swallowed and kill errors are logged.
		/// Because disposed is set, a later Dispose skips the remote Stop call.
		/// </summary>
		public void Terminate()
		{
			try
			{
				Abort();
			}
			catch (Exception)
			{
				// ignore
			}

			try
			{
				if (process != null)
				{
					try
					{
						if (killProcessWithChildren)
							KillProcessAndChildren(process);
						else
							process.Kill();
					} catch (Exception ex)
					{
						log.Debug("Kill failed", ex);
					}

					process.Dispose();
				}
			}
			catch (Exception ex)
			{
				log.Warn("Terminate failed", ex);
			}
			finally
			{
				process = null;
				disposed = true;

				RaiseWorkerControllerTerminated();
			}
		}
        
		public void AddWorker()
		{
			Interlocked.Increment(ref numRunningWorkers);
		}

		/// <summary>
		/// When the count drops to exactly zero, the remote controller is asked to stop; if that
		/// throws, for instance because the proxy is not Connected, the process is terminated
		/// instead.
		/// </summary>
		public void RemoveWorker()
		{
			if (Interlocked.Decrement(ref numRunningWorkers) == 0)
			{
				try
				{
					Stop();
				}
				catch (Exception)
				{
					Terminate();                    
				}
			}
		}

		public void StartWorker(string workerId, string workerProcessSessionFolder, int maxConcurrentJobs, string assemblyName,
										string rootDataDirectory)
		{
			SyncWorkerController.StartWorker(workerId, workerProcessSessionFolder, maxConcurrentJobs, assemblyName, rootDataDirectory);
		}

		/// <summary>
		/// Throws CommunicationException through SyncWorkerController when not Connected; the event
		/// is raised only after the remote Stop returns.
		/// </summary>
		public void Stop()
		{
			SyncWorkerController.Stop();
			RaiseWorkerControllerTerminated();
		}

		#endregion

		void RaiseWorkerControllerTerminated()
		{
			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot lead to invoking null.
			EventHandler handler = WorkerControllerTerminated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// Protected implementation of Dispose pattern.
		private void Dispose(bool disposing)
		{
			// Skipped once Terminate has run. Otherwise it asks the worker to stop, closes the
			// channel and factory, disposes the Process handle without killing the process, and
			// raises WorkerControllerTerminated.
			if (!disposed)
			{
				if (disposing)
				{
					// Dispose managed resources.
					if (workerController != null)
					{
						try
						{
							// If the controller is still invoking an operation at the time of close it will fail!
							workerController.Stop();
						}
						catch (Exception ex)
						{
							log.Warn("Ignoring exception thrown during shutdown", ex);
						}
						WCFChannelFactory<IWorkerControllerService>.SafeCloseProxy(workerController);
						workerController = null;
					}

					if (channelFactory != null)
					{
						channelFactory.Abort();
						channelFactory = null;
					}

					if (process != null)
					{
						process.Dispose();
						process = null;
					}
					RaiseWorkerControllerTerminated();
				}
			}
			disposed = true;
		}
		#endregion

		/// <summary>
		/// The named manual-reset event is created before the process starts, so a signal from an
		/// early-ready worker is not lost. The loop polls every 10 ms: a set event means ready, and
		/// an exited process throws. There is no time limit on this wait.
		/// </summary>
		private void LaunchWorkerProcess()
		{
			ProcessStartInfo processStartInfo = null;
			switch (workerConfiguration.WorkerType)
			{
				case WorkerType.Native:
					log.Debug("Launching Native Worker Process");
					processStartInfo = CreateNativeWorkerProcessStartInfo();
					break;
				case WorkerType.Custom:
					log.Debug("Launching Custom Worker Process");
					processStartInfo = CreateCustomWorkerProcessStartInfo();
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			using (var waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, WorkerSynchronizationHelper.GetWorkerProcessWaitHandleName(id.ToString())))
			{
				process = Process.Start(processStartInfo);
				ProcessId = process.Id;

				while (true)
				{
					if (waitHandle.WaitOne(10, false))
						break;

					// we must check the process, since we may wait on this part for 60 minutes while the
					// process has already been terminated - won't create the synchronization object...
					if (process.WaitForExit(0))
						throw new Exception("Failure starting worker process");
				}
			}
			if (log.IsInfoEnabled) log.InfoFormat("Started new worker process with pid {0}", ProcessId);
		}

		private readonly WorkerConfiguration workerConfiguration;
		private int numRunningWorkers;

		/// <summary>
		/// Arguments are the proxy Guid, this process's PID, the operation mode and the label,
		/// separated by spaces and formatted with the invariant culture, e.g. "&lt;guid&gt; 1234
		/// &lt;mode&gt; &lt;label&gt;".
		/// </summary>
		private ProcessStartInfo CreateNativeWorkerProcessStartInfo()
		{
			ProcessStartInfo processStartInfo = null;
			if (workerConfiguration.Use64Bit)
			{
				if (!X64Helper.Is64BitOperatingSystem())
				{
					log.Warn("Launching 64-bit worker on 32-bit OS.");
				}
				processStartInfo = new ProcessStartInfo("SWJobEngineWorker2x64.exe");
			}
			else
				processStartInfo = new ProcessStartInfo("SWJobEngineWorker2.exe");

			processStartInfo.UseShellExecute = false;
			processStartInfo.Arguments = string.Format(CultureInfo.InvariantCulture,
				"{0} {1} {2} {3}", id, Process.GetCurrentProcess().Id, operationMode, workerProcessLabel);
			return processStartInfo;
		}

		/// <summary>
		/// Stores the chosen port in Port before returning, because
		/// CreateControllerServiceChannelFactory builds the HTTPS address from it. The configured
		/// CommandArguments come first, followed by -port, -id and -ppid.
		/// </summary>
		private ProcessStartInfo CreateCustomWorkerProcessStartInfo()
		{
			int port = NetworkHelper.GetAvailablePort(JobEngineSettings.GetSection().MinCustomWorkerPortNumber, JobEngineSettings.GetSection().MaxCustomWorkerPortNumber);
			if (port <= 0)
				throw new Exception("Unable to get free port for worker process");

			Port = (ushort) port;
            string commandArguments = string.Format("{0} -port {1} -id {2} -ppid {3}", workerConfiguration.CommandArguments, Port, id, Process.GetCurrentProcess().Id);
			string filePath = Path.Combine(pluginDirectory.Value, workerConfiguration.CommandLine);

			if (log.IsDebugEnabled) log.DebugFormat("Custom worker commandline: {0} {1}", filePath, commandArguments);

			var processStartInfo = new ProcessStartInfo(filePath)
			                       	{
			                       		UseShellExecute = false,
			                       		Arguments = commandArguments,
			                       		WorkingDirectory = pluginDirectory.Value
			                       	};
			return processStartInfo;
		}


		private ChannelFactory<IWorkerControllerService> CreateControllerServiceChannelFactory()
		{
			Binding binding;
			EndpointAddress endpointAddress;

			if (workerConfiguration.WorkerType != WorkerType.Custom)
			{
				binding = new NetNamedPipeBinding("NamedPipeClientBinding");
				endpointAddress = new EndpointAddress(string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/worker/{0}", id));
			}
			else
			{
				//we force http at this point
				binding = new BasicHttpBinding("DefaultHttpBinding");
				endpointAddress = new EndpointAddress(string.Format(CultureInfo.InvariantCulture, "https://localhost:{0}/worker/{1}", Port, id));
			}

			ChannelFactory<IWorkerControllerService> channelFactory = new ChannelFactory<IWorkerControllerService>(binding, endpointAddress);

			return channelFactory;
		}

	    /// <summary>
	    /// Throws CommunicationException unless Connected, so StartWorker and Stop fail instead of
	    /// using a missing channel. The lock guards only reading the field; the remote call itself
	    /// runs outside it.
	    /// </summary>
	    private IWorkerControllerService SyncWorkerController
	    {
	        get
	        {
	            lock (thisLock)
	            {
	                if (state != ProxyState.Connected)
	                    throw new CommunicationException(string.Format(CultureInfo.InvariantCulture, "Cannot access the proxy while in state {0}",
	                        state));
	                return workerController;
	            }
	        }
	    }
	}
}
