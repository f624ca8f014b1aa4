/*
 * Builds one composite proxy manager out of several factories. Each factory is ranked by the
 * PriorityAttribute on its own concrete type; a factory without the attribute ranks as
 * PriorityDefault (0). OrderBy sorts ascending and keeps ties in array order, so priorities 10,
 * none and PriorityLast give the order none, 10, PriorityLast. The composite tries its managers in
 * that order and returns the first non-null proxy.
 */
using System;
using System.Linq;
using System.Reflection;

namespace ValteMex.JobEngine.Routing
{
    public class CompositeRouterProxyManagerFactory : IRouterProxyManagerFactory 
    {
        public IRouterProxyManagerFactory[] Factories { get; }

        public CompositeRouterProxyManagerFactory(IRouterProxyManagerFactory[] factories)
        {
            Factories = factories ?? throw new ArgumentNullException(nameof(factories));
            // Factories is assigned before this check, but the exception means the instance is
            // never returned to the caller.
            if (factories.Length == 0)
                throw new ArgumentException($"Invalid number of proxy manager factories.", nameof(factories));
        }

        public IRouterProxyManager Create(IJobRouterEngine routerEngine)
        {
            var managers = Factories
                .OrderBy(GetPriority)
                .Select(f => f.Create(routerEngine))
                .ToArray();

            var manager = new CompositeRouterProxyManager(managers);

            return manager;
        }

        private static int GetPriority(IRouterProxyManagerFactory factory)
        {
            var type = factory.GetType();
            // Passing false means only attributes declared on the factory's own class count, not
            // those on a base class.
            var attribute = type.GetCustomAttributes(typeof(PriorityAttribute), false)
                .Cast<PriorityAttribute>()
                .FirstOrDefault();

            return attribute?.Priority ?? PriorityAttribute.PriorityDefault;
        }
    }
}
