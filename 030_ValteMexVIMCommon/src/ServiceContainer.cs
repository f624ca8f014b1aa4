/*
 * Keeps one service instance per registered type in a dictionary and guards every access with a
 * lock on that dictionary. Services can be registered directly, created from a configuration
 * section or created from a type map. Initialize then walks them depth first, so that the targets
 * of each instance's ServiceDependencyAttribute are initialized before it and each instance is
 * initialized once. Lookups of unregistered types go to OnServiceNotFound, which throws unless a
 * subclass overrides it. Loading only creates instances, so Initialize must run afterwards for
 * IServiceInitialization services to be set up.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ValteMex.Logging;
using ValteMex.VIM.Common.Configuration;

namespace ValteMex.VIM.Common 
{
    public class ServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private static readonly Log Log = new Log("ServiceContainer");

        /// <summary>
        /// Returns the dictionary itself, so outside code that locks SyncRoot holds the same lock
        /// the container uses.
        /// </summary>
        public object SyncRoot
        {
            get { return services; }
        }

        /// <summary>
        /// Rejects null arguments and instances not assignable to serviceType. A type that is
        /// already registered makes Dictionary.Add throw ArgumentException, so this method never
        /// replaces an entry.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            if (service == null)
                throw new ArgumentNullException("service");

            if (service != null && !serviceType.IsAssignableFrom(service.GetType()))
                throw new ArgumentException(string.Format("Service not implementing the interface {0}.", serviceType.Name));

            lock (services)
            {
                services.Add(serviceType, service);
            }
        }

        public void AddService<T>(object service)
        {
            AddService(typeof(T), service);
        }

        /// <summary>
        /// Activator.CreateInstance is allowed to use a non-public parameterless constructor; the
        /// created object must still be assignable to T.
        /// </summary>
        public void AddService<T>(Type serviceImplementationType)
        {
            if (serviceImplementationType == null)
                throw new ArgumentNullException("serviceImplementationType");

            AddService(typeof(T), Activator.CreateInstance(serviceImplementationType, true));
        }

        /// <summary>
        /// Removing a type that is not registered does nothing.
        /// </summary>
        public void RemoveService(Type serviceType)
        {
            if (serviceType == null) 
                throw new ArgumentNullException("serviceType");
            lock (services)
            {
                services.Remove(serviceType);
            }
        }

        public void RemoveService<T>()
        {
            RemoveService(typeof (T));
        }

        public void Clear()
        {
            lock (services)
            {
                services.Clear();  
            }
        }

        /// <summary>
        /// The cast runs inside the lock, and a stored null comes back as null. For an unregistered
        /// type the lock is released before OnServiceNotFound runs. default(T) is returned only
        /// when an override of that method does not throw.
        /// </summary>
        public T GetService<T>()
        {
            object service;
            lock (services)
            {
                if (services.TryGetValue(typeof(T), out service))
                {
                    return (T) service;
                }
            }
            OnServiceNotFound(typeof(T));
            return default(T);
        }

        /// <summary>
        /// Unlike AddService, this overwrites an existing entry and has no null check; the generic
        /// parameter already ties the instance to its key type.
        /// </summary>
        public void AddOrReplaceService<TAbstract>(TAbstract instance) 
        {
            var type = typeof (TAbstract);
            lock (services)
            {
                services[type] = instance;
            }
        }
        
        /// <summary>
        /// The lock is held for the whole walk, including each service's Initialize callback, so
        /// other threads block until it ends. A callback that adds or removes services changes the
        /// dictionary while its Keys are being enumerated, and the enumeration then throws.
        /// </summary>
        public void Initialize()
        {
            lock (services)
            {
                InitializeInternal(services.Keys, new HashSet<Type>(), new HashSet<object>());
            }
        }

        /// <param name="dependents">Contains all registered services that currently depend on (use) us.</param>
        /// <param name="initialized">If two registered services reference one service, it needs only be initialized once.</param>
        private void InitializeInternal(IEnumerable<Type> serviceTypes, HashSet<Type> dependents, HashSet<object> initialized)
        {
            foreach (var serviceType in serviceTypes)
            {
                // dependents holds the chain of types currently being visited. Example: if A
                // declares a dependency on B and B on A, visiting A adds A, visiting B adds B, and
                // reaching A again finds it in the set and throws.
                if (dependents.Contains(serviceType)) 
                    throw new InvalidOperationException("Circular dependency detected.");

                object service;
                // A declared dependency whose type is not registered stops initialization with
                // this exception.
                if (!services.TryGetValue(serviceType, out service))
                    throw new InvalidOperationException(string.Format("Service type required. [Type={0}]", serviceType.Name));

                // The set is keyed by instance, so an object registered under two types, or
                // reached both directly and as a dependency, is initialized once; null entries are
                // skipped.
                if (service == null || initialized.Contains(service))
                    continue;

                // Attributes are read from the instance's concrete class, inherited ones included,
                // not from the registered type.
                IEnumerable<Type> dependandServiceTypes =
                    service.GetType().GetCustomAttributes(typeof(ServiceDependencyAttribute), true).Select(attribute => ((ServiceDependencyAttribute)attribute).DependsOn);

                dependents.Add(serviceType);
                InitializeInternal(dependandServiceTypes, dependents, initialized);
                // The type leaves the chain once its dependencies are done, so two services that
                // share a dependency are not mistaken for a cycle.
                dependents.Remove(serviceType);

                IServiceInitialization serviceInitialization = service as IServiceInitialization;
                if (serviceInitialization != null)
                {
                    serviceInitialization.Initialize(this);
                }

                // Marked only after its Initialize call returns; if that call throws, the walk
                // stops and later services stay uninitialized.
                initialized.Add(service);
            }
        }
        
        /// <summary>
        /// Throws ArgumentException both when the section is absent and when it is not a
        /// ServiceContainerSection.
        /// </summary>
        public void Load(string configurationSectionName)
        {
            if (configurationSectionName == null) 
                throw new ArgumentNullException("configurationSectionName");

            object section = ConfigurationManager.GetSection(configurationSectionName);
            if (section == null) 
                throw new ArgumentException(string.Format("Configuration section missing. [SectionName={0}]", configurationSectionName));

            ServiceContainerSection serviceContainerSection = section as ServiceContainerSection;
            if(serviceContainerSection == null)
                throw new ArgumentException(string.Format("Configuration section type mismatch. [SectionName={0},SectionType={1},RequiredType={2}]", configurationSectionName, section.GetType().Name, typeof(ServiceContainerSection).Name));

            Load(serviceContainerSection);
        }

        /// <summary>
        /// The first registration for an interface wins. Entries already present, whether added
        /// earlier or earlier in the same section, are logged and skipped, and their classes are
        /// never instantiated. AddService re-enters the lock this thread already holds.
        /// </summary>
        public void Load(ServiceContainerSection configurationSection)
        {
            if (configurationSection == null) 
                throw new ArgumentNullException("configurationSection");

            lock (services)
            {
                foreach (ServiceDescriptor service in configurationSection.Services)
                {
                    object existing;
                    if (services.TryGetValue(service.Interface, out existing))
                    {
                        Log.WarnFormat("Service already exists. [Type={0},Existing={1},Ignored={2}]", service.Interface.Name, existing != null ? existing.GetType().Name : "(null)", service.Type.Name);
                    }
                    else
                        AddService(service.Interface, Activator.CreateInstance(service.Type, true));
                }
            }
        }

        /// <summary>
        /// Follows the same first-wins rule as the section overload; each pair maps an interface to
        /// the class to instantiate.
        /// </summary>
        public void Load(IEnumerable<KeyValuePair<Type,Type>> interfacesToClasses)
        {
            if (interfacesToClasses == null)
            {
                throw new ArgumentNullException("interfacesToClasses");
            }

            lock (services)
            {
                foreach (var serviceItem in interfacesToClasses)
                {
                    object existing;
                    if (services.TryGetValue(serviceItem.Key, out existing))
                    {
                        Log.WarnFormat("Service already exists. [Type={0},Existing={1},Ignored={2}]", serviceItem.Key.Name, 
                            existing != null ? existing.GetType().Name : "(null)", serviceItem.Value.Name);
                    }
                    else
                        AddServiceDirectly(serviceItem.Key, serviceItem.Value);
                }
            }
        }

        private void AddServiceDirectly(Type iface, Type implementation)
        {
            AddService(iface, Activator.CreateInstance(implementation, true));
        }
        
        /// <summary>
        /// By default this throws ArgumentException naming the type; an override that returns lets
        /// GetService return default(T).
        /// </summary>
        protected virtual void OnServiceNotFound(Type serviceType)
        {
            throw new ArgumentException(string.Format("No such service available in Service Locator. [Type={0}]", serviceType.Name));
        }
    }
}
