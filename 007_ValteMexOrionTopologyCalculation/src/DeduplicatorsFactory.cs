using System;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Deduplicators.Generators;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Factory that works as factory for creating implementations of IDeduplicatorGenerator
    /// </summary>
    public class DeduplicatorsFactory : ObjectTypeFactoryBase<DeduplicatorsFactory>, IDeduplicatorsFactory
    {
        #region Static accessors

        /// <summary>
        /// Returns an instance of ObjectTypeFactoryBase
        /// </summary>
        /// <returns>An instance of the factory object</returns>
        public new static IDeduplicatorsFactory GetInstance()
        {
            // Returns null instead of throwing if the shared instance does not implement
            // IDeduplicatorsFactory.
            return _GetInstance() as IDeduplicatorsFactory;
        }

        #endregion

        #region Constructors and destructors

        public DeduplicatorsFactory(IObjectTypeProvider provider) : base(provider) { }

        public DeduplicatorsFactory()
            : base(new DeduplicatorsGeneratorTypeProvider())
        { }

        #endregion

        private static string generatorName = typeof(IDeduplicatorGenerator).FullName;

        /// <summary>
        /// An unknown description, or a type that is not an IDeduplicatorGenerator, gives null.
        /// </summary>
        public IDeduplicatorGenerator Create(string description)
        {
            return CreateObjectInstance(description) as IDeduplicatorGenerator;
        }

        public Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        /// <summary>
        /// Class that recognizes IDeduplicatorGenerator implementations implemented in this assembly
        /// </summary>
        class DeduplicatorsGeneratorTypeProvider : ObjectTypeProviderBase
        {
            /// <summary>
            /// A public parameterless constructor is required, since an instance is created only to
            /// read its Description key.
            /// </summary>
            protected override string GetTypeIdentifier(Type type)
            {
                IDeduplicatorGenerator sample = (IDeduplicatorGenerator)Activator.CreateInstance(type);
                return sample.Description;
            }

            /// <summary>
            /// Check if given Type implements IDeduplicatorGenerator interface
            /// </summary>
            /// <param name="type">The Type to check</param>
            /// <returns>True if the interface is implemented</returns>
            protected override bool IsSupportedType(Type type)
            {
                // Matched by the interface's full name; case is not ignored.
                return (type.GetInterface(generatorName, false) != null);
            }
        }

    }
}
