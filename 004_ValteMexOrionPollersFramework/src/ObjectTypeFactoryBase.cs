/*
 * Generic base for factories that build objects from string type identifiers through an
 * IObjectTypeProvider. Each closed TFactoryType has its own static singleton, lock and mock
 * provider. When the static MockTypeProvider is set, it replaces the provider of every instance
 * for that TFactoryType. Creation looks up the type and calls its parameterless constructor; an
 * unknown identifier is logged and throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

using ValteMex.Logging;

namespace ValteMex.Orion.Pollers.Framework
{
    public abstract class ObjectTypeFactoryBase<TFactoryType>: IObjectTypeFactory where TFactoryType : IObjectTypeFactory, new()
    {
        private static ValteMex.Logging.Log _log = new ValteMex.Logging.Log();
        private static IObjectTypeProvider mockProvider;
        private IObjectTypeProvider typeProvider;
        private static object _instanceLock = new object();
        private static IObjectTypeFactory _instance;
        
        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both saw null from each constructing one.
        /// </summary>
        protected static IObjectTypeFactory _GetInstance()
        {
            if (_instance == null)
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new TFactoryType();
                    }
                }
            }

            return _instance;
        }

        private IObjectTypeProvider TypeProvider
        {
            // A set mock always wins over the provider passed to the constructor.
            get { return mockProvider ?? typeProvider; }
        }

        public static IObjectTypeProvider MockTypeProvider
        {
            get { return ObjectTypeFactoryBase<TFactoryType>.mockProvider; }
            set { ObjectTypeFactoryBase<TFactoryType>.mockProvider = value; }
        }

        protected ObjectTypeFactoryBase(IObjectTypeProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            typeProvider = provider;
        }

        #region IObjectTypeFactory members

        public object CreateObjectInstance(string typeIdentifier)
        {
            if (string.IsNullOrEmpty(typeIdentifier))
                throw new ArgumentNullException("typeIdentifier");
            Type type = TypeProvider.LookupType(typeIdentifier);
            if (type != null)
                return Activator.CreateInstance(type);
            else
            {
                _log.ErrorFormat("Unable to find type identifier '{0}' in list of {1} known types", typeIdentifier, typeof(TFactoryType).FullName);
                throw new KeyNotFoundException(string.Format("Unable to find type {0}", typeIdentifier));
            }
        }

        public System.Type GetObjectTypeByName(string typeIdentifier)
        {
            if (string.IsNullOrEmpty(typeIdentifier))
                throw new ArgumentNullException("typeIdentifier");
            // Unlike CreateObjectInstance, an unknown identifier gives null here rather than an
            // exception.
            return TypeProvider.LookupType(typeIdentifier);
        }

        public IEnumerable<Type> GetObjectTypes()
        {
            return TypeProvider.GetObjectTypes();
        }

        #endregion IObjectTypeFactory members
    }
}
