/*
 * Registers the services the job engine needs when it runs as an agent plugin, on top of what the
 * base operation-mode installer registers. Settings sections are read through factory methods for
 * the AgentPlugin mode with a transient lifestyle. The logging suppression checker and the job
 * results processor are singletons built by hand from other resolved components. The results
 * processor is wired to the singleton communication handler, the scheduled job origin DAL and the
 * agent support settings.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using ValteMex.JobEngine.AgentSupport.MethodParameters;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.IoC;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.AgentSupport.IoC
{
    public class AgentPluginModeInstaller : OperationModeInstallerBase, IWindsorInstaller
    {
        /// <summary>
        /// Performs the installation in the <see cref="IWindsorContainer"/>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="store">The configuration store.</param>
        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Base registrations run first; in Windsor the first registration of a service becomes
            // its default, so registering a service here that the base already registered would
            // not replace it.
            base.Install(container, store);

            container.Register(
                Component.For<IRouterProxyManagerFactory>().ImplementedBy<LocalRouterProxyManagerFactory>().LifestyleTransient(),
                Component.For<IJobEngineEnvironment>().ImplementedBy<JobEngineAgentEnvironment>().LifestyleSingleton(),
                Component.For<IScheduledJobOriginDAL>().ImplementedBy<ScheduledJobOriginDAL>().LifestyleSingleton(),
                Component.For<JobEngineSettings>().UsingFactoryMethod(() => JobEngineSettings.GetSection(ServiceOperationMode.AgentPlugin)).LifestyleTransient(),
                Component.For<AgentCommunicationHandler>().ImplementedBy<AgentCommunicationHandler>().LifestyleSingleton(),
                Component.For<IAgentSupportSettings>().UsingFactoryMethod(() => AgentSupportSettings.GetSection(ServiceOperationMode.AgentPlugin)).LifestyleTransient(),
                Component.For<ILoggingSupressionChecker>().UsingFactoryMethod<LoggingSupressionChecker>(
                    (kernel, context ) =>
                    {
                        // The settings are read only once, when the singleton checker is first
                        // built, so later changes to the suppression intervals do not reach it.
                        var clientSettings = kernel.Resolve<JobEngineSettings>();
                        return new LoggingSupressionChecker(clientSettings.JobErrorSuppressionInterval, clientSettings.JobErrorSuppressionCleanupInterval);
                    }
                    ).LifestyleSingleton(),
                Component.For<IThrottleScaleFactorCalculator>().ImplementedBy<AgentThrottleScaleFactorCalculator>().LifestyleTransient(),
                Component.For<IJobResultsProcessor>().UsingFactoryMethod<IJobResultsProcessor>(
                    (kernel, context) =>
                    {
                        var scheduledJobOriginDal = kernel.Resolve<IScheduledJobOriginDAL>();
                        var communicationHandler = kernel.Resolve<AgentCommunicationHandler>();
                        var agentSupportSettings = kernel.Resolve<IAgentSupportSettings>();

                        var jobResultsProcessor = JobResultsProcessor.ForAgent(communicationHandler, scheduledJobOriginDal, agentSupportSettings);

                        // These are released after the processor is built. The two singletons
                        // still live until the container is disposed. The transient settings
                        // instance is no longer tracked by the container.
                        kernel.ReleaseComponent(scheduledJobOriginDal);
                        kernel.ReleaseComponent(communicationHandler);
                        kernel.ReleaseComponent(agentSupportSettings);

                        return jobResultsProcessor;
                    })
                );
        }
    }
}
