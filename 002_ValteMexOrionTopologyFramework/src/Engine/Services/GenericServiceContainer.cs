/*
 * Adds generic registration, removal and lookup to the standard ServiceContainer. Each generic
 * method turns its type argument into typeof(T) and calls the base container, and lookups return
 * Maybe values instead of nulls.
 */
using System;
using System.ComponentModel.Design;
using ValteMex.Orion.Topology.Framework.Common;


namespace ValteMex.Orion.Topology.Framework.Engine.Services
{
	internal class GenericServiceContainer : ServiceContainer, IGenericServiceContainer
	{
		
		public GenericServiceContainer()
			: base()
		{
		}


		public GenericServiceContainer(IServiceProvider parentProvider)
			: base(parentProvider)
		{
		}


		public void AddService<TServiceType>(TServiceType serviceInstance)
		{
			base.AddService(typeof(TServiceType), serviceInstance);
		}

		public void AddService<TServiceType>(TServiceType serviceInstance, bool promote)
		{
			this.AddService(typeof(TServiceType), serviceInstance, promote);
		}

		public void AddService<TServiceType>(Func<IGenericServiceContainer, TServiceType> callback)
		{
			// The lambda turns the typed factory into a ServiceCreatorCallback. It casts the
			// container it is given to IGenericServiceContainer, so that container must implement
			// the interface.
			base.AddService(typeof(TServiceType), (IServiceContainer container, Type serviceType) => callback((IGenericServiceContainer)container));
		}

		public void AddService<TServiceType>(Func<IGenericServiceContainer, TServiceType> callback, bool promote)
		{
			this.AddService(typeof(TServiceType), (IServiceContainer container, Type serviceType) => callback((IGenericServiceContainer)container), promote);
		}


		public void RemoveService<TServiceType>()
		{
			base.RemoveService(typeof(TServiceType));
		}

		public void RemoveService<TServiceType>(bool promote)
		{
			this.RemoveService(typeof(TServiceType), promote);
		}


		public Maybe<TService> GetService<TService>()
		{
			object service = this.GetService(typeof(TService));
			// A null lookup becomes None. A non-null result of another type makes the cast throw
			// InvalidCastException rather than return None.
			return service != null ? Maybe.Some((TService)service) : Maybe.None<TService>();
		}
	}
}
