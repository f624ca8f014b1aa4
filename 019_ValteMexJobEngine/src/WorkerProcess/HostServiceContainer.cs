/*
 * Holds at most one service object for each Type key. Objects are registered through AddService
 * and fetched by a requested type T, which must derive from S.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    #region Job Execution Container

    /// <summary>
    /// Container for host services and other objects to be exposed to the execution of a job
    /// </summary>
    /// <typeparam name="S">Services type</typeparam>
	internal sealed class HostServiceContainer<S>
    {
		private readonly System.Collections.Generic.Dictionary<Type, S> services = new System.Collections.Generic.Dictionary<Type, S>();

		public T GetHostService<T>() where T : S
        {
            Type type = typeof(T);

            // The lookup is by exactly typeof(T). A service registered under a base type or an
            // interface is not found for a derived T.
            if (!this.services.ContainsKey(type))
            {
                string message = String.Format("Host service [{0}] not found", type.FullName);
                throw new ArgumentException(message);
            }

            // AddService does not check that the service is an instance of its key type. A
            // mismatched registration therefore fails here with InvalidCastException.
            return (T)this.services[type];
        }

		/// <summary>
		/// Performs the same exact-type lookup as GetHostService but returns false with default(T)
		/// instead of throwing.
		/// </summary>
		public bool TryGetHostService<T>(out T service) where T : S
		{
			S svc;
			if (!this.services.TryGetValue(typeof(T), out svc))
			{
				service = default(T);
				return false;
			}

			service = (T)svc;
			return true;
		}

        public void AddService(Type type, S service)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            // Rejects a second registration for a type, keeping one service per key.
            if (this.services.ContainsKey(type))
            {
                throw new ArgumentException(String.Format("A service of the same type [{0}] has already been added.", type.ToString()));
            }

            this.services.Add(type, service);
        }
    }
    #endregion
}
