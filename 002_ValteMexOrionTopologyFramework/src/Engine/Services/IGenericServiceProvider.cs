/*
 * Lets callers ask for a service by type argument and get Maybe back instead of null.
 */
using System;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine.Services
{
	public interface IGenericServiceProvider : IServiceProvider
	{
		Maybe<TService> GetService<TService>();
	}
}
