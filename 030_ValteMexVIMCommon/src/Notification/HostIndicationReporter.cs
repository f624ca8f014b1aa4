using System;

using ValteMex.Logging;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	/// <summary>
	/// A service that reports host indications.
	/// </summary>
	public class HostIndicationReporter : IHostIndicationReporter
	{
		private static readonly Log Logger = new Log();

		/// <summary>
		/// Reports created or modified host indication.
		/// </summary>
		/// <param name="host">The host.</param>
		/// <param name="oldhost">The old host.</param>
		public void ReportInstanceCreatedOrModified(Host host, Host oldhost = null)
		{
			// A null oldhost selects a Create indication; any other value selects Modify with both
			// snapshots, so callers must pass the previous host only for updates.
			Report(() => (oldhost == null) ? new HostIndication(Orion.Core.Common.Indications.IndicationType.Create, host) : new HostIndication(Orion.Core.Common.Indications.IndicationType.Modify, host, oldhost), true);
		}

		/// <summary>
		/// Reports deleted host indication.
		/// </summary>
		/// <param name="hostId"> Host ID </param>
		public void ReportInstanceDeleted(int hostId)
		{
			// Deletes carry only the ID and are reported even when nothing appears changed.
			Report(() => new HostIndication(Orion.Core.Common.Indications.IndicationType.Delete, hostId), false);
		}

		/// <summary>
		/// Building the indication inside the try means constructor failures are logged too, and no
		/// reporting error ever reaches the caller.
		/// </summary>
		private static void Report(Func<HostIndication> indicationCreator, bool onlyIfChanged)
		{
			try
			{
				HostIndication indication = indicationCreator.Invoke();
				indication.ReportIndication(onlyIfChanged);
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to report host indication.", ex);
			}
		}
	}
}
