/*
 * Looks up link mapper generator types by their Description text and creates instances of them
 * through ObjectTypeFactoryBase. The nested provider decides which types qualify and what key each
 * one gets; the parameterless constructor uses that provider, while the other constructor accepts
 * any provider.
 */
using ValteMex.Orion.Topology.Calculation.LinkMappers.Generators;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation
{
    public class LinkMappersFactory : ObjectTypeFactoryBase<LinkMappersFactory>, ILinkMappersFactory
    {
        /// <summary>
        /// The full interface name, which IsSupportedType matches case-sensitively through
        /// GetInterface.
        /// </summary>
        private static string generatorName = typeof (ILinkMapperGenerator).FullName;

        public LinkMappersFactory(IObjectTypeProvider provider) : base(provider)
        {
        }

        public LinkMappersFactory() : base(new LinkMapperGeneratorTypeProvider())
        {
        }

        new public static ILinkMappersFactory GetInstance()
        {
            return ObjectTypeFactoryBase<LinkMappersFactory>._GetInstance() as ILinkMappersFactory;
        }

        public ILinkMapperGenerator Create(string description)
        {
            // Gives null when the created object does not implement ILinkMapperGenerator.
            return CreateObjectInstance(description) as ILinkMapperGenerator;
        }

        public System.Type GetTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        private class LinkMapperGeneratorTypeProvider : ObjectTypeProviderBase
        {
            protected override string GetTypeIdentifier(System.Type type)
            {
                // Keys a type by the Description of a throwaway instance, so each generator needs
                // a public parameterless constructor or Activator throws.
                return ((ILinkMapperGenerator)System.Activator.CreateInstance(type)).Description;
            }

            protected override bool IsSupportedType(System.Type type)
            {
                return type.GetInterface(generatorName, false) != null;
            }
        }
    }
}
