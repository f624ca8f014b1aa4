/*
 * Wraps the router engine's local scheduler in a LocalRouterProxyManager for the composite
 * factory.
 */
namespace ValteMex.JobEngine.Routing
{
    public class LocalRouterProxyManagerFactory : IRouterProxyManagerFactory
    {
        public IRouterProxyManager Create(IJobRouterEngine routerEngine)
        {
            return new LocalRouterProxyManager(routerEngine.LocalScheduler);
        }
    }
}
