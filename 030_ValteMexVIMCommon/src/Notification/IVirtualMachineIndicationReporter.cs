/*
 * Virtual machine reporting: the created-or-modified call takes an optional previous object, and
 * deletion takes only the id.
 */
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	public interface IVirtualMachineIndicationReporter
	{
		void ReportInstanceCreatedOrModified(VirtualMachine virtualMachine,
		                                     VirtualMachine oldVirtualMachine = null);

		void ReportInstanceDeleted(int virtualMachineId);
	}
}
