using System;

using ValteMex.Logging;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	/// <summary>
	/// A service that reports virtual machine indications.
	/// </summary>
	public class VirtualMachineIndicationReporter : IVirtualMachineIndicationReporter
	{
		private static readonly Log Logger = new Log();

		/// <summary>
		/// Reports created or modified virtual machine indication.
		/// </summary>
		/// <param name="virtualMachine">The virtual machine.</param>
		/// <param name="oldVirtualMachine">The old virtual machine.</param>
		public void ReportInstanceCreatedOrModified(VirtualMachine virtualMachine, VirtualMachine oldVirtualMachine = null)
		{
			// Passing no old virtual machine reports a Create; passing one reports a Modify that
			// compares both snapshots.
			Report(() => (oldVirtualMachine == null) ? new VirtualMachineIndication(Orion.Core.Common.Indications.IndicationType.Create, virtualMachine) : new VirtualMachineIndication(Orion.Core.Common.Indications.IndicationType.Modify, virtualMachine, oldVirtualMachine), true);
		}

		/// <summary>
		/// Reports deleted virtual machine indication.
		/// </summary>
		/// <param name="virtualMachineId">Virtual machine ID.</param>
		public void ReportInstanceDeleted(int virtualMachineId)
		{
			// Delete sends just the ID and uses onlyIfChanged false so it is never suppressed.
			Report(() => new VirtualMachineIndication(Orion.Core.Common.Indications.IndicationType.Delete, virtualMachineId), false);
		}

		/// <summary>
		/// Creation and reporting share one try block, so an exception from either is logged and
		/// swallowed rather than thrown to the caller.
		/// </summary>
		private static void Report(Func<VirtualMachineIndication> indicationCreator, bool onlyIfChanged)
		{
			try
			{
				VirtualMachineIndication indication = indicationCreator.Invoke();
				indication.ReportIndication(onlyIfChanged);
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to report virtual machine indication.", ex);
			}
		}
	}
}
