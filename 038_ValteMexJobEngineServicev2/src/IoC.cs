/*
 * Builds one process-wide Windsor container the first time Container is read, and installs every
 * Windsor installer found in this assembly.
 */
using Castle.Facilities.TypedFactory;
using Castle.Windsor;
using ValteMex.JobEngine.IoC;
using System.Diagnostics.CodeAnalysis;

namespace ValteMex.JobEngineService.v2
{
    internal static class IoC
    {
        public static readonly IWindsorContainer Container;

        static IoC()
        {
            Container = new WindsorContainer();
            Container.AddFacility<ResolveCollectionsFacility>();
            Container.Install(Castle.Windsor.Installer.FromAssembly.This());
        }
    }
}
