/*
 * Adds generic overloads to the standard IServiceContainer contract, keyed by the type argument.
 * The promote flag is passed on unchanged to the container's own add and remove methods.
 */
using System;
using System.ComponentModel.Design;
using ValteMex.Orion.Topology.Framework.Engine.Services;


namespace ValteMex.Orion.Topology.Framework
{
	internal interface IGenericServiceContainer : IServiceContainer, IGenericServiceProvider
	{
		void AddService<TServiceType>(TServiceType serviceInstance);
		void AddService<TServiceType>(TServiceType serviceInstance, bool promote);
		void AddService<TServiceType>(Func<IGenericServiceContainer, TServiceType> callback);
		void AddService<TServiceType>(Func<IGenericServiceContainer, TServiceType> callback, bool promote);
		void RemoveService<TServiceType>();
		void RemoveService<TServiceType>(bool promote);
	}
}
