using System.ComponentModel.Design;

namespace ValteMex.Orion.Topology.Common.CodeStructures
{
    /// <summary>
    /// A service container keyed by the type argument, not by the runtime type of the instance.
    /// </summary>
    public class GenericServiceContainer : ServiceContainer
    {
        /// <summary>
        /// A second registration for the same type throws rather than replacing the first.
        /// </summary>
        public void AddService<TServiceType>(TServiceType serviceInstance)
        {
            AddService(typeof(TServiceType), serviceInstance);
        }
    }
}
