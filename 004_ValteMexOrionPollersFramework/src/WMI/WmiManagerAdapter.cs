/*
 * A lazily created, process-wide IWmiManager that passes every call to the one WmiManager it owns;
 * WmiHelper.Manager returns it when no other manager is assigned. Double-checked locking on _sync
 * makes concurrent first reads of Instance create a single adapter.
 */
using System.Data;
using ValteMex.Logging;
using ValteMex.Net.WMI;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	public class WmiManagerAdapter : IWmiManager
	{
		private static readonly Log log = new Log();

		private IWmiManager manager;

		private static IWmiManager adapterInstance;

		private static object _sync = new object();

		public static IWmiManager Instance
		{
			get
			{
				if (adapterInstance == null)
				{
					lock (_sync)
					{
						if (adapterInstance == null)
						{
							adapterInstance = new WmiManagerAdapter();
						}
					}
				}
				return adapterInstance;
			}
		}

		private WmiManagerAdapter()
		{
			manager = new WmiManager();
		}

		public WmiConnection OpenConnection(WmiRequest request)
		{
			return manager.OpenConnection(request);
		}

		public IDataReader Query(WmiRequest request)
		{
			return manager.Query(request);
		}

		public IDataReader Query(WmiRequest request, WmiConnection connection)
		{
			return manager.Query(request, connection);
		}
	}
}
