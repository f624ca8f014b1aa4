using System;
using ValteMex.Orion.Topology.Calculation.ResultProcessors;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Factory that works as factory for creating implementations of ICalculationResultProcessor
    /// </summary>
    public class CalculationResultProcessorFactory : ObjectTypeFactoryBase<CalculationResultProcessorFactory>, ICalculationResultProcessorFactory
    {
        #region Constructors and destructors

        /// <summary>
        /// Lets a caller supply its own type discovery instead of the built-in provider.
        /// </summary>
        public CalculationResultProcessorFactory(IObjectTypeProvider provider) : base(provider) { }

        public CalculationResultProcessorFactory()
            : base(new CalculationResultProcessorTypeProvider())
        { }

        #endregion

        #region Static accessors

        /// <summary>
        /// Returns an instance of ObjectTypeFactoryBase
        /// </summary>
        /// <returns>An instance of the factory object</returns>
        public new static ICalculationResultProcessorFactory GetInstance()
        {
            // A direct cast, so it throws if the shared instance does not implement this
            // interface, unlike the "as" casts in the sibling factories.
            return (ICalculationResultProcessorFactory)_GetInstance();
        }

        #endregion

        public ICalculationResultProcessor Create(string description)
        {
            // Throws InvalidCastException if the created object is not an
            // ICalculationResultProcessor.
            return (ICalculationResultProcessor)CreateObjectInstance(description);
        }

        public Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        private static readonly string name = typeof(ICalculationResultProcessor).FullName;

        /// <summary>
        /// Class that recognizes ICalculationResultProcessor implementations implemented in this assembly
        /// </summary>
        class CalculationResultProcessorTypeProvider : ObjectTypeProviderBase
        {
            /// <summary>
            /// Discovery needs a public parameterless constructor, because a throwaway instance is
            /// created only to read its ProcessorName key.
            /// </summary>
            protected override string GetTypeIdentifier(Type type)
            {
                ICalculationResultProcessor sample = (ICalculationResultProcessor)Activator.CreateInstance(type);
                return sample.ProcessorName;
            }

            /// <summary>
            /// Check if given Type implements ICalculationResultProcessor interface
            /// </summary>
            /// <param name="type">The Type to check</param>
            /// <returns>True if the interface is implemented</returns>
            protected override bool IsSupportedType(Type type)
            {
                // Interfaces are matched by full name, case-sensitively.
                return (type.GetInterface(name, false) != null);
            }
        }
    }
}
