/*
 * Typed wrappers over IPollerFactory that cast the created pollers to the caller's type.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Pollers.Framework
{
    public static class PollerFactoryExtensions
    {
        public static T CreatePoller<T>(this IPollerFactory factory, string pollerType) where T : class
        {
            // The as-cast maps both a wrong type and a null result to KeyNotFoundException, with
            // pollerType as the message.
            T result = factory.CreatePoller(pollerType) as T;
            if (result == null)
                throw new KeyNotFoundException(pollerType);
            return result;
        }

        public static IEnumerable<T> CreatePollers<T>(this IPollerFactory factory, string pollerTypeRegex) where T : class
        {
            // Cast<T> is deferred, so a poller of the wrong type throws InvalidCastException only
            // when enumerated, not here.
            return factory.CreatePollers(pollerTypeRegex).Cast<T>();
        }
    }
}
