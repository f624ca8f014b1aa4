/*
 * Builds a case-insensitive map from identifier to concrete type. It scans every assembly loaded
 * in the AppDomain at construction and every assembly loaded later through the AssemblyLoad event.
 * Subclasses decide which types qualify and what key each gets; abstract types and types without a
 * public parameterless constructor are skipped. A lock guards the map because the load event runs
 * on whatever thread loads an assembly. GetObjectTypes returns a copy of the registered types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.Orion.Pollers.Framework
{
    public abstract class ObjectTypeProviderBase : IObjectTypeProvider
    {
        private static Log _log = new ValteMex.Logging.Log();

        private Dictionary<string, Type> _knownTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private object _knownTypesLock = new object();

        protected abstract string GetTypeIdentifier(Type type);
        protected abstract bool IsSupportedType(Type type);
        /// <summary>
        /// C# runs derived field initializers before this constructor, but not the derived
        /// constructor body. The two abstract methods therefore must not rely on state set in that
        /// body. Subscribing before the scan means an assembly loaded during the scan is still
        /// seen; it may be read twice, which only rewrites the same entries.
        /// </summary>
        public ObjectTypeProviderBase()
        {
            AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
            _log.Debug("AssemblyLoad event registered");
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                LoadTypesFromAssembly(assembly);
            }
        }

        private void LoadTypesFromAssembly(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            IEnumerable<System.Type> types;
            try
            {
                types = assembly.GetTypes();
                _log.VerboseFormat("Types from '{0}' loaded", assembly.FullName);
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                foreach (var exception in ex.LoaderExceptions)
                {
                    _log.Verbose(string.Format("Unable to load all types from '{0}'", assembly.FullName), exception);
                }

                List<System.Type> goodTypes = new List<Type>();

                for (int i = 0; i < ex.Types.Length; i++)
                {
                    if (ex.Types[i] != null)
                        goodTypes.Add(ex.Types[i]);
                }

                if (goodTypes.Count > 0)
                    types = goodTypes;
                else
                    return;
            }
            catch (System.IO.FileNotFoundException ex)
            {
                _log.Verbose(ex.Message);
                return;
            }
            catch (Exception exception)
            {
                _log.Error(string.Format("Unable to load types from '{0}'", assembly.FullName), exception);
                return;
            }
            foreach (var type in types)
            {
                try
                {
                    if (type.IsAbstract)
                        continue;
                    if (IsSupportedType(type))
                    {
                        if (type.GetConstructor(System.Type.EmptyTypes) == null)
                        {
                            _log.Warn("Type: '" + type.Name + "' does not contain paremeter-less constructor. Skipping.");
                            continue;
                        }
                        string typeName = GetTypeIdentifier(type);
                        lock (_knownTypesLock)
                            _knownTypes[typeName] = type;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(string.Format("Unable to add type to factory, Type = '{0}'", type.FullName), ex);
                }
            }
        }

        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            _log.DebugFormat("Loaded assembly detected, FullName = '{0}'", args.LoadedAssembly.FullName);
            LoadTypesFromAssembly(args.LoadedAssembly);
        }

        #region IObjectTypeProvider members

        public IEnumerable<System.Type> GetObjectTypes()
        {
            // The copy is made under the lock, so callers can enumerate it while new assemblies
            // keep adding types.
            lock (_knownTypesLock)
                return new List<Type>(_knownTypes.Values);
        }

        public Type LookupType(string typeIdentifier)
        {
            lock (_knownTypesLock)
            {
                Type type;
                // A null identifier makes TryGetValue throw ArgumentNullException;
                // ObjectTypeFactoryBase rejects null and empty identifiers before calling.
                if (_knownTypes.TryGetValue(typeIdentifier, out type))
                    return type;
                else
                    return null;
            }
        }

        #endregion IObjectTypeProvider members
    }
}
