using Castle.Windsor;
using ValteMex.JobEngine.IoC;

namespace ValteMex.NTM.JobSchedulingService
{
    /// <summary>
    /// The job engine's components as the full engine composes them, built once on first use and
    /// shared by the scheduling service and the scheduled job clean-up.
    /// </summary>
    internal static class IoC
    {
        public static readonly IWindsorContainer Container;

        static IoC()
        {
            Container = new WindsorContainer();
            Container.AddFacility<ResolveCollectionsFacility>();
            Container.Install(new FullModeInstaller());
        }
    }
}
