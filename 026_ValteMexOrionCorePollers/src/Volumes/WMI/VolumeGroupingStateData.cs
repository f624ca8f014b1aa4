using ValteMex.Net.WMI;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
	/// <summary>
	/// This class holds the shared state between volume pollers that are grouped in the same poller task.
	/// </summary>
	public class VolumeGroupingStateData : ValteMex.Common.DisposableBase
	{
		/// <summary>
		/// The shared connection
		/// </summary>
		public WmiConnection Connection { get; set; }

		/// <summary>
		/// Returns a shallow copy of the the shared connection
		/// </summary>
		public WmiConnection GetSharedConnection()
		{
			// This throws if Connection is null, for example after Dispose.
			return Connection.GetShallowCopy();
		}

		/// <summary>
		/// Frees any managed resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The guard makes repeated Dispose calls do nothing; the shared connection is closed
			// once here, not by the pollers holding copies.
			if (!Disposed)
			{
				if (Connection != null)
				{
					Connection.Dispose();
					Connection = null;
				}

				base.Dispose(disposing);
			}
		}
	}
}
