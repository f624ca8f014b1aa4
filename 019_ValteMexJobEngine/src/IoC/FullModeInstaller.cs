/*
 * Adds the Full operation mode registrations on top of the shared ones in
 * OperationModeInstallerBase. Settings objects come from factory methods that read their sections
 * in Full mode on each resolve. The throttle scale factor calculator is built by a factory that
 * resolves its dependencies from the kernel and also schedules a periodic refresh of unit weights.
 * Three IRouterProxyManagerFactory implementations are registered: the composite one is the
 * default and the other two are named.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.IoC
{
	public class FullModeInstaller : OperationModeInstallerBase, IWindsorInstaller
	{
		public override void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// The shared registrations are made first, so the singletons and DALs they add can be
			// resolved by the factories below.
			base.Install(container, store);
			container.Register(
				Component.For<IMessagingServiceFactory>().ImplementedBy<MessagingServiceFactory>().LifestyleSingleton(),
				Component.For<IUnitWeightProvider>().ImplementedBy<UnitWeightProvider>().LifestyleTransient()
			);

			container.Register(
				Component.For<IRouterProxyManagerFactory>()
					.ImplementedBy<CompositeRouterProxyManagerFactory>()
					.IsDefault()
					.LifestyleTransient(),

				Component.For<IJobEngineEnvironment, IOrionPackageTypeProvider>()
					.ImplementedBy<JobEngineEnvironment>()
					.LifestyleSingleton(),

				Component.For<JobEngineSettings>()
					.UsingFactoryMethod<JobEngineSettings>(() => JobEngineSettings.GetSection(ServiceProcess.ServiceOperationMode.Full))
					.LifestyleTransient(),

				Component.For<IAgentSupportSettings>()
					.UsingFactoryMethod<AgentSupportSettings>(() => AgentSupportSettings.GetSection(ServiceProcess.ServiceOperationMode.Full))
					.LifestyleTransient(),

				Component.For<IThrottleScaleFactorCalculator>()
					.UsingFactoryMethod<IThrottleScaleFactorCalculator>((IKernel kernel, CreationContext context) => {
						return CreateThrottleCalculator(
							kernel.Resolve<IRouterTrackingStoreCache>(),
							kernel.Resolve<IScheduledJobDAL>(),
							kernel.Resolve<IThrottleGroupCache>(),
							kernel.Resolve<IUnitWeightProvider>(),
							kernel.Resolve<IThrottleSettings>()
						);
					})
					.LifestyleTransient()
			);

			container.Register(
				// NOTE: This is to work around an odd Castle bug where only the first instance
				//       of RouterCollectionFactory resolves the dependencies injections. All
				//       subsequent instances resolve to some empty object. By naming each of
				//       distinct instances, Castle resolves the deps correctly.
				Component.For<IRouterProxyManagerFactory>()
					.ImplementedBy<RoutingTableProxyManagerFactory>()
					.Named(nameof(RoutingTableProxyManagerFactory))
					.LifestyleTransient(),

				Component.For<IRouterProxyManagerFactory>()
					.ImplementedBy<RouterProxyManagerFactory>()
					.Named(nameof(RouterProxyManagerFactory))
					.LifestyleTransient()
			);
		}

		/// <summary>
		/// Wraps the DAL and the tracking cache in
		/// JobSchedulerFactory.InternalThrottleJobDescriptionDAL to supply job descriptions to the
		/// calculator.
		/// </summary>
		private static IThrottleScaleFactorCalculator CreateThrottleCalculator(
			IRouterTrackingStoreCache jobTrackingCache,
			IScheduledJobDAL scheduledJobDal,
			IThrottleGroupCache throttleCache,
			IUnitWeightProvider unitWeightProvider,
			IThrottleSettings throttleSetting
		)
		{			
			var throttleScaleFactorCalculator = new ThrottleScaleFactorCalculator(
				new JobSchedulerFactory.InternalThrottleJobDescriptionDAL(
					scheduledJobDal,
					jobTrackingCache
				),
				throttleCache,
				unitWeightProvider,
				throttleSetting
			);
			var refreshUnitWeightCacheMethod = new ScheduledMethod(unitWeightProvider.Refresh);
			var operationManager = Singleton<ScheduledOperationManager>.Instance;
			// Registers unitWeightProvider.Refresh under the key "UnitWeightRefreshInterval", to
			// run at the interval set by IThrottleSettings.
			operationManager.Add("UnitWeightRefreshInterval", refreshUnitWeightCacheMethod, throttleSetting.UnitWeightRefreshInterval);
			return throttleScaleFactorCalculator;
		}	
	}
}
