/*
 * Lazily created, process-wide wrapper around one ICMP object, exposed through IIcmpManager. The
 * synchronous Echo forwards directly, and EchoAsync adapts the Begin/End pair into a Task.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using ValteMex.Logging;
using ValteMex.Net.ICMP;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	public class IcmpManagerAdapter : IIcmpManager
	{
		private static readonly Log log = new Log();
		private ValteMex.Net.ICMP.ICMP manager;

		private static Object _sync = new Object();

		private static IIcmpManager adapterInstance;

		/// <summary>
		/// The private constructor means instances come only from Instance, so every caller shares
		/// one underlying ICMP object.
		/// </summary>
		private IcmpManagerAdapter()
		{
			manager = new ValteMex.Net.ICMP.ICMP();
		}

		public static IIcmpManager Instance
		{
			get
			{
				// The outer check skips the lock once the instance exists. The inner check stops
				// two threads that both saw null from each creating an instance.
				if (adapterInstance == null)
				{
					lock (_sync)
					{
						if (adapterInstance == null)
						{
							adapterInstance = new IcmpManagerAdapter();
						}
					}
				}
				return adapterInstance;
			}
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		public void Dispose()
		{
			manager = null;
		}

		/// <summary>
		/// Echo
		/// </summary>
		/// <param name="address">IPAddress</param>
		/// <param name="requestInfo">Request Data</param>
		/// <returns>Response Status</returns>
		public EchoResponse Echo(IPAddress address, EchoRequest requestInfo)
		{
			return manager.Echo(address, requestInfo);
		}

		/// <summary>
		/// Echo Async
		/// </summary>
		/// <param name="address">IPAddress.</param>
		/// <param name="requestInfo">Request Data.</param>
		/// <returns></returns>
		public Task<EchoResponse> EchoAsync(IPAddress address, EchoRequest requestInfo)
		{
			// BeginEcho starts the request immediately. FromAsync calls EndEcho when it completes,
			// and the task then yields the response or carries EndEcho's exception.
			return Task<EchoResponse>.Factory.FromAsync(manager.BeginEcho(address, requestInfo), manager.EndEcho);
		}
	}
}
