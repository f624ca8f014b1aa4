using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    /// <summary>
    /// Wraps another provider under a name so it can be told apart when profiling; it adds no
    /// behaviour of its own.
    /// </summary>
    public sealed class NamedProxyFeatureProvider : IFeatureProvider
    {
        /// <summary>
        /// Gets the named feature provider name. This is for profiling purposes.
        /// </summary>
        /// <value>
        /// The name of the provider.
        /// </value>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the actual feature provider to be used.
        /// </summary>
        /// <value>
        /// The feature provider.
        /// </value>
        public IFeatureProvider FeatureProvider { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedProxyFeatureProvider"/> class.
        /// </summary>
        /// <param name="provider">Actual feature provider to be used.</param>
        /// <param name="name">Name of the provider</param>
        public NamedProxyFeatureProvider(IFeatureProvider provider, string name)
        {
            // Both checks run before any assignment, so a half-initialized wrapper is never
            // created.
            ParameterCheck.IsNotNull(provider, "provider");
            ParameterCheck.IsNonEmptyString(name, "name");
            Name = name;
            FeatureProvider = provider;
        }
        /// <summary>
        /// Method directly calls the AddFeatures method of the FeatureProvider.
        /// </summary>
        /// <param name="node">Node with TopologyId</param>
        /// <returns><see langword="TRUE"/> if node has been modified</returns>
        public bool AddFeatures(INode node)
        {
            // The result is passed through as is, so the wrapper reports a change exactly when the
            // wrapped provider does.
            return FeatureProvider.AddFeatures(node);
        }

		public override string ToString()
		{
            // Includes the wrapped provider's full type name, so two providers sharing a name can
            // still be told apart.
            return $"Feature provider: {Name} Type: {FeatureProvider.GetType().FullName}";
		}
	} 
}
