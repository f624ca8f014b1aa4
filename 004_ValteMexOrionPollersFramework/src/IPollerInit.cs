/*
 * Lets a poller receive an IServiceProvider through one Initialize call.
 */
using System;

namespace ValteMex.Orion.Pollers.Framework
{
	public interface IPollerInit
	{
		void Initialize(IServiceProvider provider);
	}
}
