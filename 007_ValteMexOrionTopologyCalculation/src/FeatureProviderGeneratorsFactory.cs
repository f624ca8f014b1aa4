using System;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Factory that works as factory for creating implementations of feature providers in stage init.
    /// </summary>
    public class FeatureProviderGeneratorsFactory : ObjectTypeFactoryBase<FeatureProviderGeneratorsFactory>, IFeatureProviderGeneratorsFactory
    {
        #region Static accessors

        /// <summary>
        /// Returns an instance of ObjectTypeFactoryBase
        /// </summary>
        /// <returns>An instance of the factory object</returns>
        public new static IFeatureProviderGeneratorsFactory GetInstance()
        {
            // Null is returned if the shared instance does not implement this interface.
            return _GetInstance() as IFeatureProviderGeneratorsFactory;
        }

        #endregion

        static readonly string generatorName = typeof(IFeatureProviderGenerator).FullName;

        /// <summary>
        ///识别 IFeatureProviderGenerator 接口的实现类. 
        /// </summary>
        class FeatureProviderGeneratorTypeProvider : ObjectTypeProviderBase
        {
            /// <summary>
            /// A sample instance is created only to read the Description key, so a public
            /// parameterless constructor is required.
            /// </summary>
            protected override string GetTypeIdentifier(Type type)
            {
                var sample = (IFeatureProviderGenerator) Activator.CreateInstance(type);
                return sample.Description;
            }

            /// <summary>
            /// 返回给定类型是否实现了 IFeatureProviderGenerator 接口
            /// </summary>
            /// <param name="type">The Type to check</param>
            /// <returns>True if the interface is implemented</returns>
            protected override bool IsSupportedType(Type type)
            {
                // Full-name match; case is not ignored.
                return (type.GetInterface(generatorName, false) != null);
            }
        }


        #region Constructors and destructors

        //Constructor with IObjectTypeProvider
        public FeatureProviderGeneratorsFactory(IObjectTypeProvider provider) : base(provider) { }

        /// <summary>
        /// Uses the built-in provider, which discovers implementations of
        /// IFeatureProviderGenerator.
        /// </summary>
        public FeatureProviderGeneratorsFactory()
            : base(new FeatureProviderGeneratorTypeProvider())
        { }

        #endregion



        /// <summary>
        /// Returns null for an unknown description or a non-matching type.
        /// </summary>
        public IFeatureProviderGenerator Create(string description)
        {
            return CreateObjectInstance(description) as IFeatureProviderGenerator;
        }

        public Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }


    }
}
