using System;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Filters.Generators;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Factory that works as factory for creating implementations of IFilterGenerator
    /// </summary>
    public class FiltersFactory : ObjectTypeFactoryBase<FiltersFactory>, IFiltersFactory
    {
        #region Static accessors

        /// <summary>
        /// Returns an instance of ObjectTypeFactoryBase
        /// </summary>
        /// <returns>An instance of the factory object</returns>
        public new static IFiltersFactory GetInstance()
        {
            // Null is returned, not an exception, if the shared instance does not implement
            // IFiltersFactory.
            return _GetInstance() as IFiltersFactory;
        }

        #endregion

        #region Constructors and destructors

        public FiltersFactory(IObjectTypeProvider provider) : base(provider) { }

        public FiltersFactory()
            : base(new FiltersGeneratorTypeProvider())
        { }

        #endregion

        private static string generatorName = typeof(IFilterGenerator).FullName;

        /// <summary>
        /// Gives null for an unknown description, which callers here do not check.
        /// </summary>
        public IFilterGenerator Create(string description)
        {
            return CreateObjectInstance(description) as IFilterGenerator;
        }

        public Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        /// <summary>
        /// Class that recognizes IFilterGenerator implementations implemented in this assembly
        /// </summary>
        class FiltersGeneratorTypeProvider : ObjectTypeProviderBase
        {
            /// <summary>
            /// Every discovered type must have a public parameterless constructor, because an
            /// instance is created just to read its Description.
            /// </summary>
            protected override string GetTypeIdentifier(Type type)
            {
                IFilterGenerator sample = (IFilterGenerator)Activator.CreateInstance(type);
                return sample.Description;
            }

            /// <summary>
            /// Check if given Type implements IFilterGenerator interface
            /// </summary>
            /// <param name="type">The Type to check</param>
            /// <returns>True if the interface is implemented</returns>
            protected override bool IsSupportedType(Type type)
            {
                // Matches the interface by full name, case-sensitively.
                return (type.GetInterface(generatorName, false) != null);
            }
        }

    }
}
