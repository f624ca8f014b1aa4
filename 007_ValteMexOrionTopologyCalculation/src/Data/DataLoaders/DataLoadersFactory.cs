/*
 * Creates IDataLoader implementations by the name each one reports, and returns their types by the
 * same name. The nested provider accepts only types that implement IDataLoader. It keys each
 * accepted type by making a throwaway instance and reading its LoaderName. CreateLoader and
 * GetLoaderTypeByDescription pass the description to the inherited lookup helpers and cast the
 * result.
 */
using System;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Topology.Calculation.Data.DataLoaders
{
    public class DataLoadersFactory : ObjectTypeFactoryBase<DataLoadersFactory>, IDataLoadersFactory
    {
        /// <summary>
        /// Full interface name, compared case-sensitively by Type.GetInterface in IsSupportedType.
        /// </summary>
        private static readonly string LoaderName = typeof(IDataLoader).FullName;

        public DataLoadersFactory(IObjectTypeProvider provider) : base(provider)
        {
        }

        public DataLoadersFactory() : base(new DataLoaderTypeProvider())
        {
        }

        public static new IDataLoadersFactory GetInstance()
        {
            // The `new` modifier hides the base static, so the instance comes back typed as
            // IDataLoadersFactory.
            return (IDataLoadersFactory) _GetInstance();
        }

        public IDataLoader CreateLoader(string description)
        {
            return (IDataLoader) CreateObjectInstance(description);
        }

        public Type GetLoaderTypeByDescription(string description)
        {
            return GetObjectTypeByName(description);
        }

        private class DataLoaderTypeProvider : ObjectTypeProviderBase
        {
            protected override string GetTypeIdentifier(Type type)
            {
                // Activator.CreateInstance needs a public parameterless constructor, so a loader
                // without one fails while its name is being read.
                var loader = (IDataLoader) Activator.CreateInstance(type);
                return loader.LoaderName;
            }

            protected override bool IsSupportedType(Type type)
            {
                return type.GetInterface(LoaderName, false) != null;
            }
        }
    }
}
