/*
 * Adds Castle's CollectionResolver with empty collections allowed, so dependencies on arrays or
 * lists of a service receive every registered implementation.
 */
using Castle.Core.Logging;
using Castle.Facilities.Logging;
using Castle.MicroKernel.Facilities;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;

namespace ValteMex.JobEngine.IoC
{
    public class ResolveCollectionsFacility : AbstractFacility
    {
        protected override void Init()
        {
            Kernel.Resolver.AddSubResolver(new CollectionResolver(Kernel, true));
        }
    }
}
