/*
 * Action on a single virtual machine, identified by ID and name, used directly for power, reboot,
 * suspend and delete actions and as the base of the other VM actions. It derives its description
 * from ActionType and maps some action types to a reverse action. Equivalence adds the VM ID to
 * the base checks.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "VMAction")]
	public class VMAction : ManagementAction
	{
		[DataMember]
		public int VirtualMachineId { get; set; }
		[DataMember]
		public string VirtualMachineName { get; set; }

		protected VMAction() { }

		/// <summary>
		/// Actions built through this overload are not optional.
		/// </summary>
		public VMAction(ManagementEnums.ActionName type, int virtualMachineId) : this(type, virtualMachineId, false) { }
		public VMAction(ManagementEnums.ActionName type, int virtualMachineId, bool optional) : base(type.ToString())
		{
			ActionType = type;
			VirtualMachineId = virtualMachineId;
			Optional = optional;
		}

		public override ManagementEnums.ManagedObjectType ManagedObjectType => ManagementEnums.ManagedObjectType.VirtualMachine;

		public override string Description
		{
			get
			{
				// Resume, Pause and any type not listed give an empty description; the subclasses
				// shown override this for their own types.
				switch (ActionType)
				{
					case ManagementEnums.ActionName.PowerOn:
						return string.Format(Resources.VIMLIBCODE_TK0_47, VirtualMachineName);
					case ManagementEnums.ActionName.PowerOff:
						return string.Format(Resources.VIMLIBCODE_TK0_48, VirtualMachineName);
					case ManagementEnums.ActionName.Reboot:
						return string.Format(Resources.VIMLIBCODE_TK0_49, VirtualMachineName);
					case ManagementEnums.ActionName.Suspend:
						return string.Format(Resources.VIMLIBCODE_TK0_56, VirtualMachineName);
					case ManagementEnums.ActionName.DeleteVM:
						return string.Format(Resources.VIMLIBCODE_TK0_54, VirtualMachineName);
					case ManagementEnums.ActionName.UnregisterVM:
						return string.Format(Resources.VIMLIBCODE_TK0_55, VirtualMachineName);
					case ManagementEnums.ActionName.Resume:
					case ManagementEnums.ActionName.Pause:
						break;
				}
				return string.Empty;
			}
		}

		public override ManagementAction GetOppositeAction()
		{
			// Returns null when GetOppositeActionName does, as for Reboot; the reverse keeps the
			// VM ID, name and Optional flag.
			var actionName = GetOppositeActionName();
			return actionName == null ? null : new VMAction(actionName.Value, VirtualMachineId, Optional) { VirtualMachineName = VirtualMachineName };
		}

		public ManagementEnums.ActionName? GetOppositeActionName()
		{
			switch (ActionType)
			{
				case ManagementEnums.ActionName.PowerOn:
					return ManagementEnums.ActionName.PowerOff;
				case ManagementEnums.ActionName.PowerOff:
					return ManagementEnums.ActionName.PowerOn;
				case ManagementEnums.ActionName.Suspend:
				case ManagementEnums.ActionName.Pause:
					return ManagementEnums.ActionName.Resume;
				case ManagementEnums.ActionName.Reboot:
					return null;
				// Types with no listed reverse, such as Resume or DeleteVM, throw rather than
				// return null, so GetOppositeAction on those types raises an exception.
				default:
					throw new InvalidOperationException("No opposite action found");
			}
		}

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as VMAction;
			return (base.Equivalent(action)
				&& VirtualMachineId == action.VirtualMachineId);
		}
	}
}
