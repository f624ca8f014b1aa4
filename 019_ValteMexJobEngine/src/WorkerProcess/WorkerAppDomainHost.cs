/*
 * Runs inside a worker's app domain and is reached across the domain boundary. Start sets up
 * logging, starts a thread that watches the engine process, and hosts a JobExecutionService on a
 * named-pipe endpoint keyed by the worker id. It then signals the engine through a named event. A
 * shutdown request from the service marks the stop as graceful and sets the shared shutdown event.
 * Stop then forces the service down unless a graceful stop was requested, and closes the host.
 * Start must run before Stop, because Stop uses the service and host that Start creates.
 */
using System;
using System.Globalization;
using System.Configuration;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using log4net.Config;
using ValteMex.JobEngine.Configuration;
using ValteMex.Logging;
using System.ServiceModel.Configuration;

namespace ValteMex.JobEngine.WorkerProcess
{
    public class WorkerAppDomainHost : MarshalByRefObject
    {
        private JobExecutionService service;
        private ServiceHost serviceHost;
        private ManualResetEvent shutdownEvent;
        private bool gracefulShutdown;
        private static readonly Log log = new Log();

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the cross-domain proxy to this
        /// host stays valid for as long as the domain lives.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Global logging is configured unless the plugin assembly declares both a named log4net
        /// repository and an XmlConfigurator attribute. Attribute data is read through a
        /// reflection-only load, so no plugin code runs.
        /// </summary>
        private void InitializeLogging(string assemblyName)
        {
            if (String.IsNullOrEmpty(assemblyName))
            {
                throw new ArgumentNullException("assemblyName");
            }

            bool shouldInitializeLogging = true;

            try
            {
                // Resolves the dependencies of reflection-only loads so that reading attribute
                // data does not fail on referenced assemblies.
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler((s, e) => Assembly.ReflectionOnlyLoad(e.Name));

                Assembly assembly = Assembly.ReflectionOnlyLoad(assemblyName);

                bool hasRepositoryAttribute = false;
                bool hasXmlConfiguratorAttribute = false;

                foreach (CustomAttributeData cad in CustomAttributeData.GetCustomAttributes(assembly))
                {
                    // Attributes are matched by type name only, so a log4net attribute from any
                    // assembly version counts. A repository counts as named only when it has a
                    // string constructor argument or a Name named argument.
                    if ((!hasRepositoryAttribute) && cad.Constructor.DeclaringType.Name == typeof(RepositoryAttribute).Name)
                    {
                        if (cad.ConstructorArguments.Count > 0)
                        {
                            if (cad.ConstructorArguments[0].Value is string)
                            {
                                hasRepositoryAttribute = true;
                            }
                        }

                        foreach (CustomAttributeNamedArgument cana in cad.NamedArguments)
                        {
                            if (String.Compare(cana.MemberInfo.Name, "Name", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                hasRepositoryAttribute = true;
                                break;
                            }
                        }
                    }
                    else if ((!hasXmlConfiguratorAttribute) && cad.Constructor.DeclaringType.Name == typeof(XmlConfiguratorAttribute).Name)
                    {
                        hasXmlConfiguratorAttribute = true;
                    }

                    if (hasRepositoryAttribute && hasXmlConfiguratorAttribute)
                    {
                        break;
                    }
                }

                // Any exception above leaves this true, so a plugin that cannot be inspected still
                // gets global logging.
                shouldInitializeLogging = (!hasRepositoryAttribute) || (!hasXmlConfiguratorAttribute);
            }
            catch (Exception)
            {
                // suppress this: failure is acceptable here
            }

            if (shouldInitializeLogging)
            {
                Log.Configure(string.Empty);
                log.Debug("Global logging configured");
            }
        }

        public void Start(string workerId, int enginePid, int maxConcurrentJobs, ManualResetEvent shutdownEvent, string exeConfigFile, string assemblyName)
        {
            InitializeLogging(assemblyName);

            WorkerProcessSettings.ConfigurationFile = exeConfigFile;

            this.shutdownEvent = shutdownEvent;
            // The engine must already have created an event named after the worker id; otherwise
            // OpenExisting throws and the worker never starts.
            using (EventWaitHandle startup = EventWaitHandle.OpenExisting(workerId))
            {
                Thread engineMonitorThread = new Thread(new ParameterizedThreadStart(StartEngineProcessMonitor));

                // The monitor thread gets the engine's process id and the shared shutdown event,
                // so it can react if the engine process goes away.
                engineMonitorThread.Start(new EngineMonitorData(enginePid, shutdownEvent));

                service = new JobExecutionService(maxConcurrentJobs, workerId);
                service.ShutdownRequested += OnShutdownRequested;

                ExeConfigurationFileMap customConfig = new ExeConfigurationFileMap();
                customConfig.ExeConfigFilename = exeConfigFile;
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(customConfig, ConfigurationUserLevel.None);
                ServiceModelSectionGroup group = ServiceModelSectionGroup.GetSectionGroup(config);

                // Uses the first binding configured under the netNamedPipeBinding section of the
                // worker's exe config. If that section is missing or empty, this line throws.
                IBindingConfigurationElement bindingConfig = group.Bindings["netNamedPipeBinding"].ConfiguredBindings[0];

                var namedPipeBinding = new System.ServiceModel.NetNamedPipeBinding();
                bindingConfig.ApplyConfiguration(namedPipeBinding);

                serviceHost = new ServiceHost(service);

                serviceHost.AddServiceEndpoint(typeof(IJobExecutionEngine), namedPipeBinding,
                                                  string.Format(CultureInfo.InvariantCulture,
                                                  "net.pipe://localhost/agent/{0}",
                                                  workerId));

                serviceHost.Open();

                // The engine is signalled only after Open, so it does not try to connect before
                // the endpoint is listening.
                startup.Set();
            }
        }

        /// <summary>
        /// If no graceful shutdown was requested, for example when the engine monitor set the
        /// event, running jobs are forced down before the host closes.
        /// </summary>
        public void Stop()
        {
            if (!gracefulShutdown)
            {
                service.ForceShutdown();
            }

            log.Info("Shutting down");

            serviceHost.Close();

            log.Info("service host closed");
        }

        private void StartEngineProcessMonitor(object state)
        {
            EngineMonitorData emd = (EngineMonitorData)state;

            ParentEngineMonitor.CheckEngineProcess(emd.EnginePid, emd.ShutdownEvent);
        }

        /// <summary>
        /// Recording the graceful flag before setting the event ensures Stop sees it and skips
        /// ForceShutdown.
        /// </summary>
        private void OnShutdownRequested(object sender, EventArgs e)
        {
            log.Info("Shutdown requested");

            gracefulShutdown = true;

            shutdownEvent.Set();

        }

        /// <summary>
        /// Bundles the process id and event because ParameterizedThreadStart passes only a single
        /// object to the thread.
        /// </summary>
        private class EngineMonitorData
        {
            private int enginePid;
            private EventWaitHandle shutdownEvent;

            public EngineMonitorData(int enginePid, EventWaitHandle shutdownEvent)
            {
                this.enginePid = enginePid;
                this.shutdownEvent = shutdownEvent;
            }

            public int EnginePid => enginePid;
            public EventWaitHandle ShutdownEvent => shutdownEvent;
        }

    }
}
