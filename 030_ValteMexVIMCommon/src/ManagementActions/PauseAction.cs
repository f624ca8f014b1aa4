/*
 * Virtual machine action that pauses a machine; it adds only a description, formatted with the
 * numeric VM ID, and inherits the Pause-to-Resume reverse and equivalence from VMAction.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "PauseAction")]
	public class PauseAction : VMAction
	{
		public PauseAction(int virtualMachineID)
			: base(ManagementEnums.ActionName.Pause, virtualMachineID)
		{
		}

		protected PauseAction()
		{
		}

		public override string Description => string.Format(Resources.VIMLIBCODE_TK0_46, VirtualMachineId);
	}
}
