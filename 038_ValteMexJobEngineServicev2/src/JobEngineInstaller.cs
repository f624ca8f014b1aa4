/*
 * Registers the service's components with Windsor: the container itself, the service app, the
 * router service, a process descriptor that points at this assembly's file, and the application
 * settings. JobEngineProcess only returns the path it was built with.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using log4net;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.IoC;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.Logging;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace ValteMex.JobEngineService.v2
{
    public class JobEngineInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Registering the container as an instance lets components such as JobEngineServiceApp
            // take IWindsorContainer as a constructor dependency.
            container.Register(Component.For<IWindsorContainer>().Instance(container));
            container.Register(Component.For<ServiceAppBase>().ImplementedBy<JobEngineServiceApp>().LifestyleTransient());
            container.Register(Component.For<IJobRouterService>().ImplementedBy<JobRouterService>().LifestyleTransient());

            // Factory methods supply values that Windsor does not construct. The process path
            // comes from the executing assembly's Location, and the settings come from the config
            // file's appSettings.
            container.Register(
                Component.For<IJobEngineProcess>()
                    .UsingFactoryMethod(() => new JobEngineProcess(Assembly.GetExecutingAssembly()))
                    .LifestyleTransient(),
                Component.For<NameValueCollection>()
                    .UsingFactoryMethod(() => ConfigurationManager.AppSettings)
                    .LifestyleTransient());
        }
    }

    public class JobEngineProcess : IJobEngineProcess
    {
        public JobEngineProcess(string path)
        {
            Path = path;
        }

        public JobEngineProcess(Assembly executingAssembly)
        {
            Path = executingAssembly.Location;
        }

        public string Path { get; }
        public string GetProcessPath()
        {
            return Path;
        }
    }
}
