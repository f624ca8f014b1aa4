/*
 * Holds one process-wide ServiceContainer and resolves services through it. The container is
 * either set through Initialize or built on the first GetService call while none is set. In that
 * case it is created from the "vim.serviceLocator" configuration section, loaded and initialized.
 * The field is volatile, so a container published under the lock is seen by threads that read it
 * without the lock.
 */
using System;
using System.Configuration;
using ValteMex.Logging;
using ValteMex.VIM.Common.Configuration;

namespace ValteMex.VIM.Common 
{
    public static class ServiceLocator
    {
        private static readonly Log Log = new Log("ServiceLocator");

        private static volatile ServiceContainer _container;

        public static readonly object SyncRoot = new object();

        public static void Initialize(ServiceContainer container)
        {
            Initialize(container, true);
        }

        /// <summary>
        /// With the check on, a second call throws; with it off, the first container is kept and
        /// the new one is only logged about and not used.
        /// </summary>
        public static void Initialize(ServiceContainer container, bool checkExistingInitialization)
        {
            lock (SyncRoot)
            {
                if (checkExistingInitialization)
                {
                    if(_container != null)
                        throw new InvalidOperationException("ServiceLocator already initialized.");
                }
                
                if (_container == null)
                {
                    _container = container;
                }
                else
                {
                    Log.Warn("Service locator already initialized - original initialization was used.");
                }
            }
        }

        /// <summary>
        /// Double-checked: the unlocked test skips locking once a container exists, and the test
        /// inside the lock keeps two threads from both auto-configuring. If the section is absent,
        /// a warning is logged and this throws InvalidOperationException.
        /// </summary>
        public static T GetService<T>()
        {
            if (_container == null)
            {
                lock (SyncRoot)
                {
                    if (_container == null)
                    {
                        AutoConfiguration();
                        if (_container == null)
                            throw new InvalidOperationException("ServiceLocator not initialized.");
                    }
                }
            }

            return _container.GetService<T>();
        }

        public static bool IsInitialized
        {
            get
            {
                return _container != null;
            }
        }

        private static void AutoConfiguration()
        {
            ServiceContainerSection serviceContainerSection = ConfigurationManager.GetSection("vim.serviceLocator") as ServiceContainerSection;
            if (serviceContainerSection == null)
            {
                Log.WarnFormat("ServiceLocator configuration not found. [Section={0}]", "vim.serviceLocator");
            }
            else
            {
                ServiceContainer container = new ServiceContainer();

                container.Load(serviceContainerSection);
                container.Initialize();

                // The caller already holds SyncRoot; lock is reentrant for the same thread, and
                // _container is still null, so the existing-initialization check passes.
                Initialize(container);
            }
        }

        internal static void Release()
        {
            _container = null;
        }
        
        /// <summary>
        /// Does not trigger auto configuration, so a container must already be set when this is
        /// called.
        /// </summary>
        public static void AddOrReplaceService<TAbstract>(TAbstract instance)
        {
            _container.AddOrReplaceService(instance);
        }
    }
}
