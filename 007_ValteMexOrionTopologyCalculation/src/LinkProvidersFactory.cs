/*
 * Looks up link provider generator types by their Description text and creates instances of them
 * through ObjectTypeFactoryBase. The nested provider admits only types that implement
 * ILinkProvidersGenerator and keys each one by its Description; the default constructor installs
 * that provider, while the other constructor lets a caller pass its own.
 */
using ValteMex.Orion.Topology.Calculation.LinkProviders.Generators;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    public class LinkProvidersFactory : ObjectTypeFactoryBase<LinkProvidersFactory>, ILinkProvidersFactory
    {
        /// <summary>
        /// The full interface name, matched case-sensitively by GetInterface in IsSupportedType.
        /// </summary>
        private static string generatorName = typeof (ILinkProvidersGenerator).FullName;

        public LinkProvidersFactory(IObjectTypeProvider provider) : base(provider)
        {
        }

        public LinkProvidersFactory() : base(new LinkProviderGeneratorTypeProvider())
        {
        }

        new public static ILinkProvidersFactory GetInstance()
        {
            return ObjectTypeFactoryBase<LinkProvidersFactory>._GetInstance() as ILinkProvidersFactory;
        }

        public ILinkProvidersGenerator Create(string description)
        {
            // The 'as' cast turns an object that is not an ILinkProvidersGenerator into null.
            return CreateObjectInstance(description) as ILinkProvidersGenerator;
        }

        public System.Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        private class LinkProviderGeneratorTypeProvider : ObjectTypeProviderBase
        {
            protected override string GetTypeIdentifier(System.Type type)
            {
                // Builds an instance only to read its Description, so a generator type without a
                // public parameterless constructor makes Activator throw.
                return ((ILinkProvidersGenerator)System.Activator.CreateInstance(type)).Description;
            }

            protected override bool IsSupportedType(System.Type type)
            {
                return type.GetInterface(generatorName, false) != null;
            }
        }
    }
}
