using System;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using ValteMex.Common.Utility;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.AgentSupport.IoC;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.IoC;
using ValteMex.Logging;

namespace ValteMex.JobEngine.ServiceProcess
{
    /// <summary>
    /// Starts a job engine service. "-agentMode -id=&lt;client id&gt; -ep=&lt;endpoint&gt;" runs it as
    /// the plug-in of the agent at that endpoint; otherwise it runs the full engine, under the
    /// service control manager when it started the process and on the console until Ctrl+C
    /// otherwise.
    /// </summary>
    public static class ValteMexService
    {
        private static readonly Log log = new Log();

        public static void Run(string serviceName, IWindsorContainer container, string[] args)
        {
            if (serviceName == null) throw new ArgumentNullException("serviceName");
            if (container == null) throw new ArgumentNullException("container");

            // A service runs from its own folder, where its data files are.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            var commandLine = new CommandLineParser(args ?? new string[0]);
            ServiceOperationMode operationMode = commandLine.HasSwitch("-" + AgentSupportConstants.AgentModeCommandLineArgument)
                ? ServiceOperationMode.AgentPlugin
                : ServiceOperationMode.Full;

            JobEngineSettings.ServiceOperationMode = operationMode;
            JobSchedulerSettings.ServiceOperationMode = operationMode;
            if (operationMode == ServiceOperationMode.AgentPlugin)
                container.Install(new AgentPluginModeInstaller());
            else
                container.Install(new FullModeInstaller());

            // Extensions of the service install their own components.
            var extensionStore = container.Resolve<IPluginStore>();
            foreach (PluginInfo extension in extensionStore.GetPlugins())
            {
                log.InfoFormat("Installing extension {0}", extension.Name);
                container.Install(FromPlugin.Instance(extension));
            }
            container.Release(extensionStore);

            var app = container.Resolve<ServiceAppBase>();
            if (operationMode == ServiceOperationMode.AgentPlugin)
            {
                var settings = new CommunicationSettings
                {
                    ClientId = commandLine.GetSwitchValue("-" + AgentSupportConstants.ClientIdCommandLineArgument),
                    Endpoint = commandLine.GetSwitchValue("-" + AgentSupportConstants.EndpointCommandLineArgument)
                };
                // Components built later for the agent, such as the results processor, take the same
                // settings.
                container.Register(Component.For<CommunicationSettings>().Instance(settings));
                log.InfoFormat("Starting {0} as agent plug-in", serviceName);
                app.StartInAgentMode(settings);
            }
            else if (IsStartedByServiceManager())
            {
                ServiceBase.Run(new ServiceAppHost(serviceName, app));
            }
            else
            {
                RunOnConsole(serviceName, app);
            }
        }

        /// <summary>
        /// Mono never reports an interactive user; there the service manager is mono-service.
        /// </summary>
        private static bool IsStartedByServiceManager()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Path.GetFileName(Environment.GetCommandLineArgs()[0]).StartsWith("mono-service", StringComparison.OrdinalIgnoreCase);
            }
            return !Environment.UserInteractive;
        }

        private static void RunOnConsole(string serviceName, ServiceAppBase app)
        {
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };

                try
                {
                    app.Start();
                }
                catch (StartCanceledException ex)
                {
                    log.Error(string.Format("{0} did not start", serviceName), ex);
                    app.Stop();
                    throw;
                }

                log.InfoFormat("{0} started; press Ctrl+C to stop", serviceName);
                Console.WriteLine("{0} started; press Ctrl+C to stop.", serviceName);
                stop.WaitOne();
                app.Stop();
            }
        }
    }
}
