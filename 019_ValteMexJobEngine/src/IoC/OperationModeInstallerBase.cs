/*
 * Registers the components that every operation mode shares. The file, plugin, router, scheduler
 * factory and agent communication services are transient. The DALs and caches are singletons, so
 * all resolvers share one instance. IThrottleSettings is built by ThrottleSettings.GetSection on
 * each resolve.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.IO;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.IoC
{
	public abstract class OperationModeInstallerBase
	{
		/// <summary>
		/// Derived installers override this method and call it first, then add their mode-specific
		/// registrations, as FullModeInstaller does.
		/// </summary>
		public virtual void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(
				Component.For<IJobEngineFileLocator>().ImplementedBy<JobEngineFileLocator>().LifestyleTransient(),
				Component.For<IFileSystemService>().ImplementedBy<FileSystemService>().LifestyleTransient(),
				Component.For<IPluginStore>().ImplementedBy<PluginStore>().LifestyleTransient(),
				Component.For<IJobRouterEngine>().ImplementedBy<Router>().LifestyleTransient(),
				Component.For<IJobSchedulerEngineFactory>().ImplementedBy<JobSchedulerFactory>().LifestyleTransient(),
				Component.For<IRouterDAL>().ImplementedBy<RouterDAL>().LifestyleSingleton(),
				Component.For<IRouterTrackingStoreCache>().ImplementedBy<RouterTrackingStoreCache>().LifestyleSingleton(),
				Component.For<IScheduledJobDAL>().ImplementedBy<ScheduledJobDAL>().LifestyleSingleton(),
				Component.For<IThrottleGroupCache>().ImplementedBy<ThrottleGroupCache>().LifestyleSingleton(),
				Component.For<IThrottleSettings>().UsingFactoryMethod(ThrottleSettings.GetSection).LifestyleTransient(),
				// For Agent-initiated connections
				Component.For<IAgentServiceCommunication>().ImplementedBy<AgentServiceCommunication>().LifestyleTransient(),
				Component.For<IAgentCredentialHandlerFactory>().ImplementedBy<AgentCredentialHandlerFactory>().LifestyleTransient()
			);
		}
	}
}
