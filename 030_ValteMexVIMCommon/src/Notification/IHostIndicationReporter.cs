/*
 * One method covers both created and modified hosts; oldhost is optional and defaults to null.
 */
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	public interface IHostIndicationReporter
	{
		void ReportInstanceCreatedOrModified(Host host,
		                                     Host oldhost = null);

		void ReportInstanceDeleted(int hostId);
	}
}
